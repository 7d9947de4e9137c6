// One animation of the character: anim3D is the clip name on the rig (and, with "Box_" before it, on the box).
public class Animations3DClass {
	public string anim3D;

	public Animations3DClass(string anim3D) {
		this.anim3D = anim3D;
	}
}
