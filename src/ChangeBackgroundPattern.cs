/*
 * Chooses one of 21 patterned textures for the box interior by loading it from Resources, and
 * keeps a dish light colour and the box outside colour in step with the chosen index. Start picks
 * a random pattern without animation. SwitchToNextBoxTexture advances to the next index and
 * animates the change: Update scrolls the transition shader and blends the dish colour until the
 * scroll completes, then swaps back to the regular shader and unloads the previous texture. The
 * pattern button is disabled for the length of that animation. Random picks come from a bag of
 * remaining indices, so each index is used once before any repeats.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeBackgroundPattern : MonoBehaviour
{
	private int numBoxTextures = 21;
	
	//These are random, not matched to any particular index
	private Dictionary<int, Color32> colorForTexture = new Dictionary<int, Color32>
	{
		{0, new Color32(49, 42, 43, 255)},
		{1, new Color32(232, 85, 84, 255)},
		{2, new Color32(23, 134, 105, 255)},
		{3, new Color32(50, 53, 58, 255)},
		{4, new Color32(146, 150, 58, 255)},
		{5, new Color32(222, 159, 0, 255)},
		{6, new Color32(209, 50, 2, 255)},
		{7, new Color32(126, 160, 46, 255)},
		{8, new Color32(254, 169, 0, 255)},
		{9, new Color32(44, 151, 141, 255)},
		{10, new Color32(230, 141, 0, 255)},
		{11, new Color32(37, 133, 107, 255)},
		{12, new Color32(218, 39, 56, 255)},
		{13, new Color32(37, 135, 110, 255)},
		{14, new Color32(28, 111, 70, 255)},
		{15, new Color32(165, 0, 18, 255)},
		{16, new Color32(168, 186, 115, 255)},
		{17, new Color32(30, 60, 153, 255)},
		{18, new Color32(240, 201, 54, 255)},
		{19, new Color32(232, 75, 52, 255)},
		{20, new Color32(45, 61, 111, 255)}
	};
	
	/// <summary>
	/// Box outside colour for each pattern index, handed to AnimateBox; both tables hold keys 0 to
	/// 20, matching numBoxTextures.
	/// </summary>
	private Dictionary<int, Color32> outsideColorForTexture = new Dictionary<int, Color32>
	{
		{0, new Color32(240, 136, 0, 255)},
		{1, new Color32(248, 112, 109, 255)},
		{2, new Color32(225, 181, 5, 255)},
		{3, new Color32(197, 208, 144, 255)},
		{4, new Color32(164, 170, 67, 255)},
		{5, new Color32(255, 200, 30, 255)},
		{6, new Color32(244, 163, 105, 255)},
		{7, new Color32(134, 171, 44, 255)},
		{8, new Color32(94, 189, 198, 255)},
		{9, new Color32(254, 92, 70, 255)},
		{10, new Color32(255, 103, 29, 255)},
		{11, new Color32(255, 171, 173, 255)},
		{12, new Color32(247, 65, 80, 255)},
		{13, new Color32(59, 192, 147, 255)},
		{14, new Color32(205, 127, 50, 255)},
		{15, new Color32(18, 18, 18, 255)},
		{16, new Color32(255, 150, 0, 255)},
		{17, new Color32(79, 171, 198, 255)},
		{18, new Color32(127, 220, 210, 255)},
		{19, new Color32(94, 189, 198, 255)},
		{20, new Color32(255, 108, 107, 255)}
	};
	
	private AnimateBox animateBox;
	
	/// <summary>
	/// Indices not yet picked at random; ResetPatternList refills it.
	/// </summary>
	private List<int> randomBoxTextures;
	/// <summary>
	/// Texture shown before the latest load, kept so it can be unloaded once it is no longer
	/// displayed.
	/// </summary>
	private Texture2D oldPattern;
	private Texture2D newPattern;
	
	private Material boxMaterial;
	private Material dishMaterial;
	private int currentBoxPattern;
	private int animateToBoxPattern;
	/// <summary>
	/// Running dish colour channels held as floats on the 0 to 255 scale, so fractional steps
	/// accumulate across frames before being cast to bytes.
	/// </summary>
	private float prevR;
	private float prevG;
	private float prevB;
	
	private GameObject button;

	private Shader regularShader;
	private Shader transitionShader;
	
	void Start () 
	{
		animateBox = GameObject.Find("root_box").GetComponent<AnimateBox>();
		regularShader = Shader.Find("Custom/BoxShader");
		transitionShader = Shader.Find("Custom/BoxScrollShader");
		
		button = GameObject.Find("Button_Pattern");
		
		// Any material whose name contains boxInside matches; if several do, the last one wins.
		Material[] mats = GameObject.Find("box").renderer.materials;
		
		boxMaterial = null;
		foreach(Material m in mats)
		{
			if(m.name.Contains("boxInside"))
			{
				boxMaterial = m;
			}
		}
		
		if(boxMaterial == null)
			Debug.Log("ERROR!! Couldn't find boxInside material on box");
		
		if(GameObject.Find("cylinder") != null)
		{
			mats = GameObject.Find("cylinder").renderer.materials;
			
			// Only the cylinder's first material is used as the dish material, and only when a
			// cylinder object exists.
			dishMaterial = mats[0];
			
			if(dishMaterial == null)
				Debug.Log("ERROR!! Couldn't find dish material");
		}
		
		randomBoxTextures = new List<int>();
		
		ResetPatternList();
		
		SwitchToRandomBoxTexture();
	}
	
	void Update()
	{
		// A pending animated switch is marked by animateToBoxPattern differing from
		// currentBoxPattern; it ends when the scroll reaches 0.2.
		if(animateToBoxPattern != currentBoxPattern)
		{
			Color32 fromColor = colorForTexture[currentBoxPattern];
			Color32 toColor = colorForTexture[animateToBoxPattern];
			
			// Fraction of a 0.7 second transition that elapsed this frame; at 50 frames per second
			// it is about 0.0286.
			float addFraction = Time.deltaTime/0.7f;
			
				float colR = prevR;
			
				// Each channel moves by twice that fraction of the full difference, so the colour
				// reaches its target in about 0.35 seconds; for example, red going from 49 to 232
				// moves about 10.5 per frame at 0.0286.
				if((byte)colR != toColor.r)
					colR = prevR + ((float)(toColor.r - fromColor.r))*(addFraction*2);

				float colG = prevG;
			
				if((byte)colG != toColor.g)
					colG = prevG + ((float)(toColor.g - fromColor.g))*(addFraction*2);

				float colB = prevB;
				
				if((byte)colB != toColor.b)
					colB = prevB + ((float)(toColor.b - fromColor.b))*(addFraction*2);
			
			// Clamping depends on direction: a rising channel is capped at the target and a
			// falling one is floored at it, which stops overshoot.
			if(toColor.r - fromColor.r >= 0)
			{
				if(colR > toColor.r)
					colR = toColor.r;
			}
			else if(toColor.r - fromColor.r < 0)
			{
				if(colR < toColor.r)
					colR = toColor.r;
			}
			
			if(toColor.g - fromColor.g >= 0)
			{
				if(colG > toColor.g)
					colG = toColor.g;
			}
			else if(toColor.g - fromColor.g < 0)
			{
				if(colG < toColor.g)
					colG = toColor.g;
			}
			
						
			if(toColor.b - fromColor.b >= 0)
			{
				if(colB > toColor.b)
					colB = toColor.b;
			}
			else if(toColor.b - fromColor.b < 0)
			{
				if(colB < toColor.b)
					colB = toColor.b;
			}
			
			Color32 interColor = new Color32((byte)colR, (byte)colG, (byte)colB, 255);
			prevR = colR;
			prevG = colG;
			prevB = colB;
			
			dishMaterial.SetColor("_LightColor", interColor);
			
			// The scroll climbs from -0.3 to 0.2 at half the fraction per frame, so the texture
			// slide takes about 0.7 seconds.
			boxMaterial.SetFloat("_Scroll", boxMaterial.GetFloat("_Scroll") + (addFraction*0.5f));
			
			// Clamping to exactly 0.2 lets the equality test below fire on the final frame.
			if(boxMaterial.GetFloat("_Scroll") > 0.2f)
				boxMaterial.SetFloat("_Scroll", 0.2f);
			
			if(boxMaterial.GetFloat("_Scroll") == 0.2f)
			{
				currentBoxPattern = animateToBoxPattern;
				// Finishing resets the scroll and shows the new texture with the regular shader;
				// after that the old texture is unloaded and the button is re-enabled.
				boxMaterial.SetFloat("_Scroll", -0.3f);
				boxMaterial.SetTexture("_MainTex", newPattern);
				boxMaterial.SetTexture("_SwitchTex", null);
				boxMaterial.shader = regularShader;
				
				Resources.UnloadAsset(oldPattern);
				
				EnableButton(true);
			}
		}
	}

	private void ResetPatternList()
	{
		randomBoxTextures.Clear();
		
		for(int i = 0; i < numBoxTextures; i++)
			randomBoxTextures.Add(i);
	}
    
    public void SwitchToRandomBoxTexture()
    {
		// Random.Range with integer bounds excludes the upper bound, so every remaining index can
		// be chosen.
		int randomIndex = Random.Range(0, randomBoxTextures.Count);
		int randomTextureIndex = randomBoxTextures[randomIndex];
		randomBoxTextures.RemoveAt(randomIndex);
		
		// The bag is refilled as soon as it empties, so the next call picks from all 21 again,
		// including the one just shown.
		if(randomBoxTextures.Count == 0)
		{
			ResetPatternList();
		}
		
		SwitchToBoxTexture(randomTextureIndex, false);
    }
	
	public void SwitchToNextBoxTexture()
	{
		EnableButton(false);
		// Stepping in order discards the random bag, so later random picks start fresh.
		ResetPatternList();
		
		int index = currentBoxPattern + 1;
		
		// Wraps from index 20 back to 0.
		if(index >= numBoxTextures)
			index = 0;
		
		SwitchToBoxTexture(index, true);
		
		audio.Play();
	}
	
	private void SwitchToBoxTexture(int index, bool animate)
	{
		// The previous texture moves to oldPattern before the new one replaces it.
		if(newPattern != null)
			oldPattern = newPattern;
		
		// Texture assets are looked up by index, as Pattern_0 to Pattern_20.
		newPattern = Resources.Load("Textures/BoxPatterns/Pattern_" + index) as Texture2D;
		
		animateToBoxPattern = index;
		
		if(!animate)
		{
			// Without animation the switch completes at once, so Update sees no pending
			// transition.
			currentBoxPattern = index;
			dishMaterial.SetColor("_LightColor", colorForTexture[currentBoxPattern]);
			boxMaterial.SetTexture("_MainTex", newPattern);
			
			// Skips unloading when the same texture was loaded again.
			if(newPattern != oldPattern)
				Resources.UnloadAsset(oldPattern);
		}
		else
		{
			// With animation, the new texture goes into the transition shader's second slot and
			// the scroll starts at -0.3; Update finishes the switch.
			boxMaterial.shader = transitionShader;
			boxMaterial.SetTexture("_SwitchTex", newPattern);
			boxMaterial.SetFloat("_Scroll", -0.3f);
		}
		
		// Seeds the running channels from the dish's current colour, so Update blends from what is
		// already shown.
		prevR = ((Color32)dishMaterial.GetColor("_LightColor")).r;
		prevG = ((Color32)dishMaterial.GetColor("_LightColor")).g;
		prevB = ((Color32)dishMaterial.GetColor("_LightColor")).b;
		
		ChangeBoxOutsideColor(animateToBoxPattern);
	}
	
	private void EnableButton(bool show)
	{
		// Only the TFButtonMessage component is toggled; the button object itself stays active.
		button.GetComponent<TFButtonMessage>().enabled = show;
	}
	
	private void ChangeBoxOutsideColor(int index)
	{
		animateBox.SetBoxOutsideColor(outsideColorForTexture[index]);
	}
}
