/*
 * Chooses and plays the character's 3D clips and facial expressions through AnimControl, drawing
 * from tables built in Start in which repeated entries make a clip more likely. Update runs an
 * idle loop: a timer accrues while nothing plays, then a clip is picked from a set chosen by the
 * tutorial flag, the game state and whether Eye and Mouth tagged objects exist. Reactions,
 * rotation and pose calls come from other code and share the playingReaction, isRotating and
 * isFrozen flags with that loop. Intro and outro picks also write AnimateBox.currAnim, so
 * AnimateBox calls them before it reads that name. The static anim field is the rig's Animation
 * and is used to detect when playback has stopped.
 */
using UnityEngine;
using System.Collections.Generic;   

public class CharacterAnimation : MonoBehaviour {
	
	private Game game;
	private AnimControl animControl;
	/// <summary>
	/// Each name follows a Name_Number pattern that PlayFaceReaction splits at the underscore to
	/// build the matching NameReverse_Number expression.
	/// </summary>
	private string[] faceReactionAnimations = new string[] {"Happy_1", "Surprised_1", "Pleased_1"};

	/// <summary>
	/// Set in Awake from the friends_rig object. Update checks its isPlaying to learn when a clip
	/// has ended, and rotation and freeze calls drive it directly.
	/// </summary>
	public static Animation anim;

	/// <summary>
	/// Tables keyed by game state or by a body part name. PickIdleAnimationsSet and
	/// PickReactionAnimationsSet choose which table is used.
	/// </summary>
	private Dictionary<GameState, Animations3DClass[]> stillAnimations;
	
	private Dictionary<GameState, Animations3DClass[]> poseIdleAnimations;
	private Dictionary<string, Animations3DClass[]> reactionAnimations;
	private Dictionary<string, Animations3DClass[]> reactionAnimationsNoEyes;
	private Dictionary<string, Animations3DClass[]> reactionAnimationsNoMouth;
	private Dictionary<string, Animations3DClass[]> reactionAnimationsNoEyesOrMouth;
	private Dictionary<GameState, Animations3DClass> poseStartAnimations;
	private Dictionary<GameState, Animations3DClass> poseStopAnimations;
	
	private Animations3DClass[] idleAnimationsTutorial;
	private Animations3DClass[] idleAnimations;
	private Animations3DClass[] idleAnimationsStart;
	private Animations3DClass[] idleAnimationsNoEyes;
	private Animations3DClass[] idleAnimationsNoMouth;
	private Animations3DClass[] idleAnimationsNoEyesOrMouth;
	private Animations3DClass[] idleAnimationsPaintMenu;
	private Animations3DClass[] rotationReactionAnimationsBig;
	private Animations3DClass[] rotationReactionAnimations;
	private Animations3DClass[] boxCharInAnimations;
	private Animations3DClass[] boxCharOutAnimations;
	/// <summary>
	/// Pools drawn from without repeats. Each is rebuilt from its fixed array once it has been
	/// emptied.
	/// </summary>
	private List<Animations3DClass> randomBoxCharInAnimations;
	private List<Animations3DClass> randomBoxCharOutAnimations;
	
	public AudioClip[] happyClips;
	public AudioClip[] surprisedClips;
	public AudioClip[] pleasedClips;

	private string[] rotationAnimations;
	/// <summary>
	/// Seconds of idle time that must pass before the next idle clip plays. ResetIdleTimer sets it
	/// to 3, 4 or 5.
	/// </summary>
	private int timeUntilNextIdle = 5;

	
	/// <summary>
	/// Working selections. Update and PlayReaction preset these, and the Pick methods may replace
	/// them right before each play.
	/// </summary>
	private Animations3DClass[] idles;
	private Dictionary<string, Animations3DClass[]> reactions;
	
	private float timeSinceLastIdle;
	private bool playingIdleAnim;
	private bool playingReaction;
	private System.Random random;
	/// <summary>
	/// While true, Update turns the character a step toward Vector3.back on each frame.
	/// </summary>
	private bool resetRotation;
	private bool alignCharacter;
	public bool isZooming, isRotating;
	/// <summary>
	/// While true, Update skips the whole idle loop. The intro, outro and freeze calls set it;
	/// AnimateBox and ResumeAnimation clear it.
	/// </summary>
	public bool isFrozen;

	/// <summary>
	/// While this is true, PickIdleAnimationsSet returns the tutorial pointing set whatever the
	/// game state.
	/// </summary>
	public bool isTutorial = true;

	private string rotationExpr;
	private int rotationAnimIndex = 1;

	void Awake () {
		// The body part renderers are switched off now and switched back on by Invoke 0.01 seconds
		// later.
		HideCharacter();
		Invoke("ShowCharacter", 0.01f);
		random = new System.Random();
		game = GameObject.Find("GameState").GetComponent<Game>();	
		animControl = GetComponent<AnimControl>();
		anim = GameObject.Find("friends_rig").GetComponent<Animation>();
	}

	void Start () {

		// Repeated entries weight the random pick: index 0 fills three of the seven slots, so in
		// EditCharacter it is chosen 3/7 of the time.
		stillAnimations = new Dictionary<GameState, Animations3DClass[]>() {
			{GameState.EditCharacter, new Animations3DClass[]{Animation3D.CharacterIdle3Breathing1[0],
												              Animation3D.CharacterIdle3Breathing1[0],
												              Animation3D.CharacterIdle3Breathing1[0],
												              Animation3D.CharacterIdle3Breathing1[1],
												              Animation3D.CharacterIdle3Breathing1[2],
												              Animation3D.CharacterIdle3Breathing1[3],
												              Animation3D.CharacterIdle3Breathing1[5]}},

			{GameState.ZoomedInHead, new Animations3DClass[]{Animation3D.PoseHeadLoop}},
			{GameState.ZoomedInBody, new Animations3DClass[]{Animation3D.PoseChestLoop}},
			{GameState.ZoomedInLeftArm, new Animations3DClass[]{Animation3D.PoseLeftArmLoop}},
			{GameState.ZoomedInRightArm, new Animations3DClass[]{Animation3D.PoseRightArmLoop}},
			{GameState.ZoomedInLegs, new Animations3DClass[]{Animation3D.PoseLegsLoop}}                                                           
		};

		
		// Keys are body part names. PlayReaction ignores any part that is not a key here, and it
		// can swap the part for "Full".
		reactionAnimations = new Dictionary<string, Animations3DClass[]>() {
			{"Full", new Animations3DClass[]{Animation3D.PoseReactionRunDMC[0],
											 Animation3D.PoseReactionRunDMC[1],
											 Animation3D.PoseReactionApplause,
											 Animation3D.PoseReactionApplause}},
			{"Head", new Animations3DClass[]{Animation3D.PoseHeadReaction,
											 Animation3D.PoseHeadReaction2}},
			{"Body", new Animations3DClass[]{Animation3D.PoseChestReaction,
											 Animation3D.PoseChestReaction2}},
			{"ArmL", new Animations3DClass[]{Animation3D.PoseLeftArmReaction,
											 Animation3D.PoseLeftArmReaction2,
											 Animation3D.PoseLeftArmReaction2,
											 Animation3D.PoseArmsReaction[0],
											 Animation3D.PoseArmsReaction[1]}},
			{"ArmR", new Animations3DClass[]{Animation3D.PoseRightArmReaction,
											 Animation3D.PoseRightArmReaction2,
											 Animation3D.PoseRightArmReaction2,
											 Animation3D.PoseArmsReaction[0],
											 Animation3D.PoseArmsReaction[1]}},
			{"LegL", new Animations3DClass[]{Animation3D.PoseLeftLegReaction[0],
											 Animation3D.PoseLeftLegReaction[1],
											 Animation3D.CharacterIdle4LegScratch}},
			{"LegR", new Animations3DClass[]{Animation3D.PoseRightLegReaction,
			                                 Animation3D.CharacterIdle4LegScratch}}
		};

		// This is a reference to the same dictionary, not a copy, so without a mouth the full
		// reaction table is used.
		reactionAnimationsNoMouth = reactionAnimations;
		
		// Same keys as reactionAnimations, but with fewer clips per part: Body keeps only
		// PoseChestReaction2 and both legs keep only the leg scratch.
		reactionAnimationsNoEyes = new Dictionary<string, Animations3DClass[]>() {
			{"Full", new Animations3DClass[]{Animation3D.PoseReactionRunDMC[0],
											 Animation3D.PoseReactionRunDMC[1],
											 Animation3D.PoseReactionApplause,
											 Animation3D.PoseReactionApplause}},
			{"Head", new Animations3DClass[]{Animation3D.PoseHeadReaction,
											 Animation3D.PoseHeadReaction2}},
			{"Body", new Animations3DClass[]{Animation3D.PoseChestReaction2}},
			{"ArmL", new Animations3DClass[]{Animation3D.PoseLeftArmReaction2,
											 Animation3D.PoseLeftArmReaction2,
											 Animation3D.PoseArmsReaction[0],
											 Animation3D.PoseArmsReaction[1]}},
			{"ArmR", new Animations3DClass[]{Animation3D.PoseRightArmReaction2,
											 Animation3D.PoseRightArmReaction2,
											 Animation3D.PoseArmsReaction[0],
											 Animation3D.PoseArmsReaction[1]}},
			{"LegL", new Animations3DClass[]{Animation3D.CharacterIdle4LegScratch}},
			{"LegR", new Animations3DClass[]{Animation3D.CharacterIdle4LegScratch}}
		};
		
		reactionAnimationsNoEyesOrMouth = reactionAnimationsNoEyes;

		// Only the five zoomed-in states have start and stop poses. StopCharacterPose looks up
		// prevGameState here.
		poseStartAnimations = new Dictionary<GameState, Animations3DClass>() {
			{GameState.ZoomedInHead, Animation3D.PoseHeadStart},
			{GameState.ZoomedInBody, Animation3D.PoseChestStart},
			{GameState.ZoomedInLeftArm, Animation3D.PoseLeftArmStart},
			{GameState.ZoomedInRightArm, Animation3D.PoseRightArmStart},
			{GameState.ZoomedInLegs, Animation3D.PoseLegsStart}
		};
		
		poseStopAnimations = new Dictionary<GameState, Animations3DClass>() {
			{GameState.ZoomedInHead, Animation3D.PoseHeadStop},
			{GameState.ZoomedInBody, Animation3D.PoseChestStop},
			{GameState.ZoomedInLeftArm, Animation3D.PoseLeftArmStop},
			{GameState.ZoomedInRightArm, Animation3D.PoseRightArmStop},
			{GameState.ZoomedInLegs, Animation3D.PoseLegsStop}
		};

		// In the head set, Loop2, Loop3, Loop5 and Loop6 each appear twice against Loop4's once,
		// so Loop4 is picked 1 time in 9.
		poseIdleAnimations = new Dictionary<GameState, Animations3DClass[]>() {
			{GameState.ZoomedInHead, new Animations3DClass[]{Animation3D.PoseHeadLoop2,
															 Animation3D.PoseHeadLoop3,
															 Animation3D.PoseHeadLoop4,
															 Animation3D.PoseHeadLoop5,
															 Animation3D.PoseHeadLoop6,
															 Animation3D.PoseHeadLoop2,
															 Animation3D.PoseHeadLoop3,
															 Animation3D.PoseHeadLoop5,
															 Animation3D.PoseHeadLoop6}},
			{GameState.ZoomedInBody, new Animations3DClass[]{Animation3D.PoseChestLoop2}},
			{GameState.ZoomedInLeftArm, new Animations3DClass[]{Animation3D.PoseLeftArmLoop2,
																Animation3D.PoseLeftArmLoop3,
																Animation3D.PoseLeftArmLoop4}},
			{GameState.ZoomedInRightArm, new Animations3DClass[]{Animation3D.PoseRightArmLoop2,
																Animation3D.PoseRightArmLoop3,
																Animation3D.PoseRightArmLoop4}},
			{GameState.ZoomedInLegs, new Animations3DClass[]{Animation3D.PoseLegsLoop2,
															 Animation3D.PoseLegsLoop3}}
		};
	
		
		// Thirteen groups with three entries each, made either of three variants or of one clip
		// repeated, give each group a 1 in 13 chance.
		idleAnimations = new Animations3DClass[]{Animation3D.CharacterIdle1Looking[0],
												 Animation3D.CharacterIdle1Looking[1],
												 Animation3D.CharacterIdle1Looking[2],
			
												 Animation3D.CharacterIdle2Scratch[0],
			                                     Animation3D.CharacterIdle2Scratch[1],
			                                     Animation3D.CharacterIdle2Scratch[2],

			                                     Animation3D.CharacterIdle5Giggle,
			                                     Animation3D.CharacterIdle5Giggle,
												 Animation3D.CharacterIdle5Giggle,
												
												 Animation3D.CharacterIdle6WaveRHand[0],
												 Animation3D.CharacterIdle6WaveRHand[0],
			                                     Animation3D.CharacterIdle6WaveRHand[1],
			                                    
			                                     Animation3D.CharacterIdle7Laugh1,
			                                     Animation3D.CharacterIdle7Laugh1,
			                                     Animation3D.CharacterIdle7Laugh1,
			                                     
			                                     Animation3D.CharacterIdle9Sneeze1,
			                                     Animation3D.CharacterIdle9Sneeze1,
			                                     Animation3D.CharacterIdle9Sneeze1,
			                                    
			                                     Animation3D.CharacterIdle10Singing1,
			                                     Animation3D.CharacterIdle10Singing1,
			                                     Animation3D.CharacterIdle10Singing1,
			                                    
			                                     Animation3D.CharacterIdle11Dangle1,
			                                     Animation3D.CharacterIdle11Dangle1,
			                                     Animation3D.CharacterIdle11Dangle1,
			                                    
			                                     Animation3D.CharacterIdle4LegScratch,
			                                     Animation3D.CharacterIdle4LegScratch,
			                                     Animation3D.CharacterIdle4LegScratch,
			                                    
			                                     Animation3D.CharacterIdle12Looking2[0],
			                                     Animation3D.CharacterIdle12Looking2[1],
			                                     Animation3D.CharacterIdle12Looking2[2],
			                                    
			                                     Animation3D.CharacterIdle13Looking3[0],
			                                     Animation3D.CharacterIdle13Looking3[1],
			                                     Animation3D.CharacterIdle13Looking3[2],
			                                    
			                                     Animation3D.CharacterIdle14Tiger,
			                                     Animation3D.CharacterIdle14Tiger,
			                                     Animation3D.CharacterIdle14Tiger,
			                                    
			                                     Animation3D.CharacterIdle15Boxing,
			                                     Animation3D.CharacterIdle15Boxing,
			                                     Animation3D.CharacterIdle15Boxing
		};
		
		// This shares the idleAnimations array, so a missing eye does not change the idle choices.
		idleAnimationsNoEyes = idleAnimations;
		
		// Drops the giggle, laugh, sneeze and tiger groups, leaving nine groups of three entries
		// each.
		idleAnimationsNoMouth = new Animations3DClass[]{Animation3D.CharacterIdle1Looking[0],
													  	  Animation3D.CharacterIdle1Looking[1],
													      Animation3D.CharacterIdle1Looking[2],
															 
												          Animation3D.CharacterIdle2Scratch[0],
			                                     		  Animation3D.CharacterIdle2Scratch[1],
			                                     		  Animation3D.CharacterIdle2Scratch[2],

														  Animation3D.CharacterIdle6WaveRHand[0],
														  Animation3D.CharacterIdle6WaveRHand[0],
			                                     		  Animation3D.CharacterIdle6WaveRHand[1],
			                                    
			                                     		  Animation3D.CharacterIdle4LegScratch,
			                                     		  Animation3D.CharacterIdle4LegScratch,
			                                     		  Animation3D.CharacterIdle4LegScratch,
			
														  Animation3D.CharacterIdle10Singing1,
			                                     		  Animation3D.CharacterIdle10Singing1,
			                                     		  Animation3D.CharacterIdle10Singing1,
			
													 	  Animation3D.CharacterIdle11Dangle1,
			                                    	 	  Animation3D.CharacterIdle11Dangle1,
			                                    	 	  Animation3D.CharacterIdle11Dangle1,

														  Animation3D.CharacterIdle12Looking2[0],
			                                     		  Animation3D.CharacterIdle12Looking2[1],
			                                     		  Animation3D.CharacterIdle12Looking2[2],
			                                    
			                                     		  Animation3D.CharacterIdle13Looking3[0],
			                                     		  Animation3D.CharacterIdle13Looking3[1],
			                                     		  Animation3D.CharacterIdle13Looking3[2],
														  
														  Animation3D.CharacterIdle15Boxing,
			                                     		  Animation3D.CharacterIdle15Boxing,
			                                     		  Animation3D.CharacterIdle15Boxing
		};
		
		// This shares the idleAnimationsNoMouth array.
		idleAnimationsNoEyesOrMouth = idleAnimationsNoMouth;

		idleAnimationsTutorial = new Animations3DClass[]{Animation3D.Intro_Pointing3[0],
														 Animation3D.Intro_Pointing3[1],
														 Animation3D.Intro_Pointing3[2],
														 Animation3D.Intro_Pointing2[0],
														 Animation3D.Intro_Pointing2[1],
														 Animation3D.Intro_Pointing1[0],
														 Animation3D.Intro_Pointing1[1],
														 Animation3D.Intro_Pointing1[1]
			
		};

		idleAnimationsPaintMenu = new Animations3DClass[]{Animation3D.Standby[0]};
		
		// Twelve entries. Repeats favour some variants, for example RotateReactionSmall3[0] takes
		// three of the twelve slots.
		rotationReactionAnimations = new Animations3DClass[]{Animation3D.RotateReactionSmall1[0],
													       	Animation3D.RotateReactionSmall1[1],
													       	Animation3D.RotateReactionSmall1[2],
													       	Animation3D.RotateReactionSmall2[0],
														   	Animation3D.RotateReactionSmall2[0],
														   	Animation3D.RotateReactionSmall2[1],
														   	Animation3D.RotateReactionSmall3[0],
														   	Animation3D.RotateReactionSmall3[0],
														   	Animation3D.RotateReactionSmall3[0],
														   	Animation3D.RotateReactionBig2[0],
														   	Animation3D.RotateReactionBig2[0],
														   	Animation3D.RotateReactionBig2[1]};

		// PlayIntroAnimation turns the chosen entry's anim3D into the box clip name "Box_" +
		// anim3D, so each entry needs a matching box clip.
		boxCharInAnimations = new Animations3DClass[]{Animation3D.Intro_BowHandLap,
													  Animation3D.Intro_BowHandSide,
													  Animation3D.Intro_Namaste,
													  Animation3D.Intro_StretchArms,
													  Animation3D.Intro_StretchBody,
													  Animation3D.Intro_StretchLegs,
													  Animation3D.Intro_WaveFinger,
													  Animation3D.Intro_WaveHand};
		ResetRandomInAnims();
		
		boxCharOutAnimations = new Animations3DClass[]{Animation3D.Ending_DoubleHandWave,
													   Animation3D.Ending_GrumpyHand,
													   Animation3D.Ending_Hand,
													   Animation3D.Ending_HandWave,
													   Animation3D.Ending_SadWave,
													   Animation3D.Ending_Salute};
		ResetRandomOutAnims();
		
		// PlayStartRotation uses only the length of this array; it builds the Start and Loop clip
		// names from an index.
		rotationAnimations = new string[]{"Rotate1Loop", "Rotate2Loop", "Rotate3Loop"};
	}
	
	/// <summary>
	/// Builds a fresh list so that the Remove calls in PlayIntroAnimation leave boxCharInAnimations
	/// untouched.
	/// </summary>
	void ResetRandomInAnims() {
		randomBoxCharInAnimations = new List<Animations3DClass>();
		foreach(Animations3DClass a in boxCharInAnimations) {
			randomBoxCharInAnimations.Add(a);
		}
	}
	
	void ResetRandomOutAnims() {
		randomBoxCharOutAnimations = new List<Animations3DClass>();
		foreach(Animations3DClass a in boxCharOutAnimations) {
			randomBoxCharOutAnimations.Add(a);
		}
	}
	
	void Update () {
		// A reaction counts as over once animControl reports that no 2D playback is running.
		if (!animControl.isPlaying2D()) {
			playingReaction = false;
		}
		
		if (resetRotation) {						
			// At 5 radians per second a frame at 60 fps turns about 0.083 radians. The turn stops
			// only when forward equals Vector3.back exactly.
			float step = 5 * Time.deltaTime;
			Vector3 newDir = Vector3.RotateTowards(transform.forward, Vector3.back,  step, 0.0f);
			transform.rotation = Quaternion.LookRotation(newDir);		
			if (transform.forward == Vector3.back) {
				resetRotation = false;
			}
		}
		
		if (!isFrozen) {
			// dont play an idle anim if we're moving forward
			if (isZooming || (Game.menuState == MenuState.Top && Game.gameState != GameState.ZoomedInHead)) {
				return;
			}
		  
			// The timer advances only while no idle, reaction or rotation is running, so time
			// spent in those does not count toward the next idle.
			if (timeSinceLastIdle > timeUntilNextIdle && !playingReaction) {
				// PickIdleAnimationsSet replaces this default in every case except EditCharacter
				// with both eyes and mouth present, outside the tutorial.
				idles = idleAnimations;
				PickIdleAnimationsSet();
				animControl.Play3D(idles[UnityEngine.Random.Range(0, idles.Length)]);
				ResetIdleTimer();
				playingIdleAnim = true;
			} else if (!playingIdleAnim && !playingReaction && !isRotating) {
				timeSinceLastIdle += Time.deltaTime;    
			}		
		
			// When the rig stops, both flags clear. In EditCharacter a random breathing still is
			// started at once.
			if (!anim.isPlaying) {
				playingReaction = false;
				playingIdleAnim = false;
				// if we're not animating, and we're in editing mode, play idle animation
				if (Game.gameState == GameState.EditCharacter) {
					animControl.Play3D(stillAnimations[Game.gameState][UnityEngine.Random.Range(0, stillAnimations[Game.gameState].Length)]);
				}
			}
		}
	}

	private void ResetIdleTimer() {
		timeSinceLastIdle = 0;
		// Random.Range with ints excludes the upper bound, so the next wait is 3, 4 or 5 seconds.
		timeUntilNextIdle = UnityEngine.Random.Range(3, 6);
	}
	
	private void PickIdleAnimationsSet() {
		if (isTutorial) {
			idles = idleAnimationsTutorial;
			return;
		}
		if (Game.gameState == GameState.EditCharacter) {
			// The tally starts at 2 and drops by one for each missing part, so 0 means both are
			// missing and the no-eyes-or-mouth set replaces the single-part pick.
			int tally = 2;
			if (GameObject.FindGameObjectsWithTag("Eye").Length == 0) {
				idles = idleAnimationsNoEyes;
				tally -= 1;
			}
			if (GameObject.FindGameObjectsWithTag("Mouth").Length == 0) {
				idles = idleAnimationsNoMouth;
				tally -= 1;
			}
			if (tally == 0) {
				idles = idleAnimationsNoEyesOrMouth;
			}
		}
		else if (Game.gameState == GameState.ZoomedInHead) {
			idles = idleAnimationsPaintMenu;
		}
		else {
			// Any other state is looked up in poseIdleAnimations, which only has the five
			// zoomed-in states as keys.
			idles = poseIdleAnimations[Game.gameState];
		}
	}

	public void PlayIntroAnimation () {
		isFrozen = true;
		resetRotation = false;
		// The rotation snaps to identity and any pending turn from ResetRotation is cancelled
		// before the intro plays.
		transform.localRotation = Quaternion.identity;
		// Drawing without replacement: with eight intros, each plays once before the pool refills.
		// The refill happens right after the last draw, so the same clip can play twice in a row
		// across a refill.
		Animations3DClass animRandom = randomBoxCharInAnimations[UnityEngine.Random.Range(0, randomBoxCharInAnimations.Count)];
		randomBoxCharInAnimations.Remove(animRandom);
		if (randomBoxCharInAnimations.Count == 0) {
			ResetRandomInAnims();
		}
		animControl.Play3D(animRandom);
		// AnimateBox reads currAnim right after this call, so the box clip it plays matches the
		// character clip just chosen.
		AnimateBox.currAnim = "Box_" + animRandom.anim3D;
	}
	
	public void PlayOutroAnimation () {
		isFrozen = true;
		// Unlike the intro, this starts a gradual turn instead of snapping the rotation.
		ResetRotation();
		Animations3DClass animRandom = randomBoxCharOutAnimations[UnityEngine.Random.Range(0, randomBoxCharOutAnimations.Count)];
		randomBoxCharOutAnimations.Remove(animRandom);
		if (randomBoxCharOutAnimations.Count == 0) {
			ResetRandomOutAnims();
		}
		animControl.Play3D(animRandom);
		AnimateBox.currAnim = "Box_" + animRandom.anim3D;
	}

	public void PlayReaction(string bodyPart) {
		// Range(0, 100) yields 0 to 99, so the test passes for 86 of 100 values. The nested test
		// passes for 16 of 100, which is when the part becomes "Full".
		if (UnityEngine.Random.Range(0, 100) <= 85) {
			// don't play reaction if body part does not exist
			if (reactionAnimations.ContainsKey(bodyPart)) {
				playingReaction = true;
				if (UnityEngine.Random.Range(0, 100) <= 15) {
					bodyPart = "Full";
				}
				reactions = reactionAnimations;
				PickReactionAnimationsSet();
				// playingReaction is already true here and stays true until Update sees 2D
				// playback end.
				if (reactions[bodyPart].Length > 0) {
					animControl.Play3D(reactions[bodyPart][UnityEngine.Random.Range(0, reactions[bodyPart].Length)], true);
					ResetIdleTimer();
				}
			}
		}
		else {
			Debug.Log("No reaction");
			// Skipping a reaction pushes the idle timer past its limit, so the next unblocked
			// Update plays an idle clip.
			timeSinceLastIdle = timeUntilNextIdle + 1;
		}
	}
	
	private void PickReactionAnimationsSet() {
		// The tally works as in PickIdleAnimationsSet; with both parts missing, the
		// no-eyes-or-mouth table wins.
		int tally = 2;
		if (GameObject.FindGameObjectsWithTag("Eye").Length == 0) {
			reactions = reactionAnimationsNoEyes;
			tally -= 1;
		}
		if (GameObject.FindGameObjectsWithTag("Mouth").Length == 0) {
			reactions = reactionAnimationsNoMouth;
			tally -= 1;
		}
		if (tally == 0) {
			reactions = reactionAnimationsNoEyesOrMouth;
		}	
	}
	
	///////////////////
	// Character Pose
	///////////////////
	
	public void PlayStartRotation() {
		isRotating = true;
		// pick a rotation
		rotationAnimIndex = UnityEngine.Random.Range(1, rotationAnimations.Length + 1);
		anim.CrossFade("Rotate" + rotationAnimIndex + "Start", 0.1f);
		anim.PlayQueued("Rotate" + rotationAnimIndex + "Loop");
		if (rotationAnimIndex == 1) rotationExpr = "Disappointed_1";
		if (rotationAnimIndex == 2) rotationExpr = "Proud_1";
		if (rotationAnimIndex == 3) rotationExpr = "Pleased_1";
		animControl.AnimateEyes(rotationExpr);
		animControl.AnimateMouth(rotationExpr);
	}
	
	public void PlayRotationReaction() {
		// rotationExpr is set only in PlayStartRotation, so that call must come first. Proud_1
		// becomes ProudReverse_1.
		string revRotationExpr = rotationExpr.Split('_')[0] + "Reverse_" + rotationExpr.Split('_')[1];
		animControl.AnimateEyes(revRotationExpr);
		animControl.AnimateMouth(revRotationExpr);
		// Clearing isRotating lets the idle timer run again once the reaction has ended.
		isRotating = false;
		playingReaction = true;
		animControl.Play3D(rotationReactionAnimations[UnityEngine.Random.Range(0, rotationReactionAnimations.Length)]);
	}

	public void PlayFaceReaction(string tag) {
		int randomExpr = 0;
		randomExpr = random.Next(0, faceReactionAnimations.Length);
		
		// For Happy_1 the base is Happy and revExpr is HappyReverse_1.
		string baseExpr =  faceReactionAnimations[randomExpr].Split('_')[0];
		string revExpr = baseExpr + "Reverse_" + faceReactionAnimations[randomExpr].Split('_')[1];
		string blinkExpr = "Blink_1";
		string blinkRevExpr = "BlinkReverse_1";
		
		// Eye and Eyebrow change only the eyes and reverse them after 0.85 seconds. Mouth blinks
		// at 0.4 and 0.65 seconds, reverses the mouth at 0.8 seconds and plays a voice. Any other
		// tag does nothing.
		if (tag == "Eye" || tag == "Eyebrow") {
			
			animControl.AnimateEyes(faceReactionAnimations[randomExpr]);		
			StartCoroutine(animControl.AnimateEyesWithDelay(revExpr, 0.85f));
		} else if (tag == "Mouth") {
			StartCoroutine(animControl.AnimateEyesWithDelay(blinkExpr, 0.4f));		
			StartCoroutine(animControl.AnimateEyesWithDelay(blinkRevExpr, 0.65f));
			animControl.AnimateMouth(faceReactionAnimations[randomExpr]);
			StartCoroutine(animControl.AnimateMouthWithDelay(revExpr, 0.8f));
			
			PlayVoice(faceReactionAnimations[randomExpr]);
		}
	}

	/// <summary>
	/// Picks a random clip from the array that matches the expression name and plays it once on the
	/// main camera's AudioSource.
	/// </summary>
	private void PlayVoice(string mouthAnim)
	{
		AudioClip soundToPlay = null;

		if(mouthAnim == "Happy_1")
		{
			soundToPlay = happyClips[UnityEngine.Random.Range(0, happyClips.Length)];
		}

		if(mouthAnim == "Surprised_1")
		{
			soundToPlay = surprisedClips[UnityEngine.Random.Range(0, surprisedClips.Length)];
		}

		if(mouthAnim == "Pleased_1")
		{
			soundToPlay = pleasedClips[UnityEngine.Random.Range(0, pleasedClips.Length)];
		}

		Camera.main.audio.PlayOneShot(soundToPlay);
	}
	
	public void PlayCharacterPose() {
		ResetIdleTimer();
		if (poseStartAnimations.ContainsKey(Game.gameState)) {
			// ZoomedInLegs skips PoseLegsStart and goes straight to PoseLegsLoop. States without a
			// start pose only log a message.
			if (Game.gameState == GameState.ZoomedInLegs) {
				animControl.Play3D(Animation3D.PoseLegsLoop);
			} else {
				animControl.Play3D(poseStartAnimations[Game.gameState]);
			}
		} else {
			UnityEngine.Debug.Log("No pose start animation found for " + Game.gameState);
		}
	}
	
	public void StopCharacterPose(GameState prevGameState) {
		ResetIdleTimer();
		// EditCharacter has no stop pose and is skipped. Any other previous state is looked up in
		// poseStopAnimations.
		if (prevGameState != GameState.EditCharacter) {
		animControl.Play3D(poseStopAnimations[prevGameState]);
		}
	}
	
	public void FreezeAnimationInPose(string part) {
		// While already frozen, a repeat call does not restart the crossfade. For example part
		// Head fades to PoseHeadFreeze.
		if (isFrozen)
			return;
		isFrozen = true;
		anim.CrossFade("Pose"+part+"Freeze");
	}
	
	public void ResumeAnimation() {
		if (!isFrozen)
			return;	
		isFrozen = false;
		// now we can go to the nearest 3d animation
		anim.Stop();
	}
	
	private void HideCharacter() {
		// Each line needs a scene object with this exact name and a renderer attached.
		GameObject.Find("ArmL").renderer.enabled = false;
		GameObject.Find("ArmR").renderer.enabled = false;
		GameObject.Find("Body").renderer.enabled = false;
		GameObject.Find("Head").renderer.enabled = false;
		GameObject.Find("LegL").renderer.enabled = false;
		GameObject.Find("LegR").renderer.enabled = false;
	}
	
	private void ShowCharacter() {
		GameObject.Find("ArmL").renderer.enabled = true;
		GameObject.Find("ArmR").renderer.enabled = true;
		GameObject.Find("Body").renderer.enabled = true;
		GameObject.Find("Head").renderer.enabled = true;
		GameObject.Find("LegL").renderer.enabled = true;
		GameObject.Find("LegR").renderer.enabled = true;
    }


	public void ResetRotation()	{
		// This only sets the flag; Update carries out the turn over the following frames.
		resetRotation = true;
	}

	public void ZoomStarted () {
		isZooming = true;
	}
	
	public void ZoomEnded () {
		isZooming = false;
	}
	
	public bool Zooming () {
		return isZooming;
	}
}
