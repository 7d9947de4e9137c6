using UnityEngine;
using System.IO;

public class SetupCharacterTextures : MonoBehaviour {

	public GameObject head;
	public GameObject body;
	public GameObject leftArm;
	public GameObject rightArm;
	public GameObject leftFoot;
	public GameObject rightFoot;
	private int smallTexWidth;
	private int largeTexWidth;
	RenderTexture rt1;
	RenderTexture rt2;
	RenderTexture rt3;
	RenderTexture rt4;
	RenderTexture rt5;
	RenderTexture rt6;

	void Awake () {
		CreateRenderTextures();
	}

	/// <summary>
	/// Initialize the render textures for each body part.
	/// </summary>
	public void CreateRenderTextures () {
		//set the actual textures we will be using and copying to.
		smallTexWidth = 1024;
		largeTexWidth = 2048;
		if(SystemInfo.graphicsMemorySize + SystemInfo.systemMemorySize < 700){ //with less than 700mb of system+gpu ram use half size textures, bigger tex can get memory warnings.
			smallTexWidth = 512;
			largeTexWidth = 1024;
		}

		//new texture setting stuff goes here.
		rt1 = new RenderTexture(largeTexWidth,largeTexWidth,0,RenderTextureFormat.ARGB32);
		CreateRenderTexture(rt1);
		head.renderer.material.SetTexture("_Current",rt1);

		rt2 = new RenderTexture(largeTexWidth,largeTexWidth,0,RenderTextureFormat.ARGB32);
		CreateRenderTexture(rt2);
		body.renderer.material.SetTexture("_Current",rt2);

		rt3 = new RenderTexture(smallTexWidth,smallTexWidth,0,RenderTextureFormat.ARGB32);
		CreateRenderTexture(rt3);
		leftArm.renderer.material.SetTexture("_Current",rt3);

		rt4 = new RenderTexture(smallTexWidth,smallTexWidth,0,RenderTextureFormat.ARGB32);
		CreateRenderTexture(rt4);
		rightArm.renderer.material.SetTexture("_Current",rt4);

		rt5 = new RenderTexture(smallTexWidth,smallTexWidth,0,RenderTextureFormat.ARGB32);
		CreateRenderTexture(rt5);
		leftFoot.renderer.material.SetTexture("_Current",rt5);
		
		rt6 = new RenderTexture(smallTexWidth,smallTexWidth,0,RenderTextureFormat.ARGB32);
		CreateRenderTexture(rt6);
		rightFoot.renderer.material.SetTexture("_Current",rt6);
	}

	/// <summary>
	/// Creates the render texture and clears it to transparent black.
	/// </summary>
	/// <param name="rt"> The render texture to create and clear</param>
	void CreateRenderTexture(RenderTexture rt){
		rt.Create();
		GL.PushMatrix ();
		RenderTexture oldActive = RenderTexture.active;
		RenderTexture.active = rt;
		GL.Clear(false, true, new Color(0,0,0,0));
		RenderTexture.active = oldActive;
		GL.PopMatrix ();
	}
}
