// The character's animations by name. Arrays hold the variants of one animation: variant i plays clip name + "_" + (i + 1).
public class Animation3D {

	/// <summary>
	/// Idle clips. Where an idle has variants, the field is an array: CharacterIdle1Looking[0]
	/// plays "CharacterIdle1Looking_1" and [2] plays "CharacterIdle1Looking_3". Index [3] throws
	/// IndexOutOfRangeException, so a random pick must stay below the array's Length.
	/// </summary>
	public static Animations3DClass[] CharacterIdle1Looking = Variants("CharacterIdle1Looking", 3);
	public static Animations3DClass[] CharacterIdle2Scratch = Variants("CharacterIdle2Scratch", 3);
	/// <summary>
	/// Six variants, indexes 0 to 5; the digit in the name stays, so index 0 is
	/// "CharacterIdle3Breathing1_1".
	/// </summary>
	public static Animations3DClass[] CharacterIdle3Breathing1 = Variants("CharacterIdle3Breathing1", 6);
	/// <summary>
	/// A single clip is one shared instance whose anim3D is the name exactly, with no suffix; since
	/// anim3D is a public field, assigning to it changes the clip for every user of this field.
	/// </summary>
	public static Animations3DClass CharacterIdle4LegScratch = new Animations3DClass("CharacterIdle4LegScratch");
	public static Animations3DClass CharacterIdle5Giggle = new Animations3DClass("CharacterIdle5Giggle");
	/// <summary>
	/// Two variants: "CharacterIdle6WaveRHand_1" and "CharacterIdle6WaveRHand_2".
	/// </summary>
	public static Animations3DClass[] CharacterIdle6WaveRHand = Variants("CharacterIdle6WaveRHand", 2);
	public static Animations3DClass CharacterIdle7Laugh1 = new Animations3DClass("CharacterIdle7Laugh1");
	public static Animations3DClass CharacterIdle9Sneeze1 = new Animations3DClass("CharacterIdle9Sneeze1");
	public static Animations3DClass CharacterIdle10Singing1 = new Animations3DClass("CharacterIdle10Singing1");
	public static Animations3DClass CharacterIdle11Dangle1 = new Animations3DClass("CharacterIdle11Dangle1");
	/// <summary>
	/// Looking2 and Looking3 each have three variants like CharacterIdle1Looking, but they are
	/// separate arrays with their own clip names.
	/// </summary>
	public static Animations3DClass[] CharacterIdle12Looking2 = Variants("CharacterIdle12Looking2", 3);
	public static Animations3DClass[] CharacterIdle13Looking3 = Variants("CharacterIdle13Looking3", 3);
	public static Animations3DClass CharacterIdle14Tiger = new Animations3DClass("CharacterIdle14Tiger");
	public static Animations3DClass CharacterIdle15Boxing = new Animations3DClass("CharacterIdle15Boxing");

	/// <summary>
	/// Intro clips, all singles except the three Intro_Pointing arrays; AnimControl.Play3D hands
	/// anim3D to the rig's Animation, so each name must match a clip there exactly.
	/// </summary>
	public static Animations3DClass Intro_BowHandLap = new Animations3DClass("Intro_BowHandLap");
	public static Animations3DClass Intro_BowHandSide = new Animations3DClass("Intro_BowHandSide");
	public static Animations3DClass Intro_Namaste = new Animations3DClass("Intro_Namaste");
	public static Animations3DClass[] Intro_Pointing1 = Variants("Intro_Pointing1", 2);
	public static Animations3DClass[] Intro_Pointing2 = Variants("Intro_Pointing2", 2);
	/// <summary>
	/// Three variants here against two for Intro_Pointing1 and Intro_Pointing2, so code sharing one
	/// index across the three arrays may only use 0 or 1.
	/// </summary>
	public static Animations3DClass[] Intro_Pointing3 = Variants("Intro_Pointing3", 3);
	public static Animations3DClass Intro_StretchArms = new Animations3DClass("Intro_StretchArms");
	public static Animations3DClass Intro_StretchBody = new Animations3DClass("Intro_StretchBody");
	public static Animations3DClass Intro_StretchLegs = new Animations3DClass("Intro_StretchLegs");
	public static Animations3DClass Intro_WaveFinger = new Animations3DClass("Intro_WaveFinger");
	public static Animations3DClass Intro_WaveHand = new Animations3DClass("Intro_WaveHand");

	/// <summary>
	/// Ending clips, all singles, so each is played through its field directly with no index.
	/// </summary>
	public static Animations3DClass Ending_DoubleHandWave = new Animations3DClass("Ending_DoubleHandWave");
	public static Animations3DClass Ending_GrumpyHand = new Animations3DClass("Ending_GrumpyHand");
	public static Animations3DClass Ending_Hand = new Animations3DClass("Ending_Hand");
	public static Animations3DClass Ending_HandWave = new Animations3DClass("Ending_HandWave");
	public static Animations3DClass Ending_SadWave = new Animations3DClass("Ending_SadWave");
	public static Animations3DClass Ending_Salute = new Animations3DClass("Ending_Salute");

	/// <summary>
	/// Pose clips per body part follow Start, Loop, Reaction and Stop names; among them only
	/// PoseArmsReaction, PoseLeftLegReaction and PoseReactionRunDMC are arrays.
	/// </summary>
	public static Animations3DClass[] PoseArmsReaction = Variants("PoseArmsReaction", 2);
	public static Animations3DClass PoseChestLoop = new Animations3DClass("PoseChestLoop");
	public static Animations3DClass PoseChestLoop2 = new Animations3DClass("PoseChestLoop2");
	public static Animations3DClass PoseChestReaction = new Animations3DClass("PoseChestReaction");
	public static Animations3DClass PoseChestReaction2 = new Animations3DClass("PoseChestReaction2");
	public static Animations3DClass PoseChestStart = new Animations3DClass("PoseChestStart");
	public static Animations3DClass PoseChestStop = new Animations3DClass("PoseChestStop");
	public static Animations3DClass PoseHeadLoop = new Animations3DClass("PoseHeadLoop");
	public static Animations3DClass PoseHeadLoop2 = new Animations3DClass("PoseHeadLoop2");
	public static Animations3DClass PoseHeadLoop3 = new Animations3DClass("PoseHeadLoop3");
	public static Animations3DClass PoseHeadLoop4 = new Animations3DClass("PoseHeadLoop4");
	public static Animations3DClass PoseHeadLoop5 = new Animations3DClass("PoseHeadLoop5");
	public static Animations3DClass PoseHeadLoop6 = new Animations3DClass("PoseHeadLoop6");
	public static Animations3DClass PoseHeadReaction = new Animations3DClass("PoseHeadReaction");
	public static Animations3DClass PoseHeadReaction2 = new Animations3DClass("PoseHeadReaction2");
	public static Animations3DClass PoseHeadStart = new Animations3DClass("PoseHeadStart");
	public static Animations3DClass PoseHeadStop = new Animations3DClass("PoseHeadStop");
	public static Animations3DClass PoseLeftArmLoop = new Animations3DClass("PoseLeftArmLoop");
	public static Animations3DClass PoseLeftArmLoop2 = new Animations3DClass("PoseLeftArmLoop2");
	public static Animations3DClass PoseLeftArmLoop3 = new Animations3DClass("PoseLeftArmLoop3");
	public static Animations3DClass PoseLeftArmLoop4 = new Animations3DClass("PoseLeftArmLoop4");
	public static Animations3DClass PoseLeftArmReaction = new Animations3DClass("PoseLeftArmReaction");
	public static Animations3DClass PoseLeftArmReaction2 = new Animations3DClass("PoseLeftArmReaction2");
	public static Animations3DClass PoseLeftArmStart = new Animations3DClass("PoseLeftArmStart");
	public static Animations3DClass PoseLeftArmStop = new Animations3DClass("PoseLeftArmStop");
	/// <summary>
	/// An array of two, while PoseRightLegReaction further down is a single clip, so the left leg
	/// is reached by index and the right leg is not.
	/// </summary>
	public static Animations3DClass[] PoseLeftLegReaction = Variants("PoseLeftLegReaction", 2);
	public static Animations3DClass PoseLegsLoop = new Animations3DClass("PoseLegsLoop");
	public static Animations3DClass PoseLegsLoop2 = new Animations3DClass("PoseLegsLoop2");
	public static Animations3DClass PoseLegsLoop3 = new Animations3DClass("PoseLegsLoop3");
	public static Animations3DClass PoseLegsStart = new Animations3DClass("PoseLegsStart");
	public static Animations3DClass PoseLegsStop = new Animations3DClass("PoseLegsStop");
	public static Animations3DClass PoseReactionApplause = new Animations3DClass("PoseReactionApplause");
	public static Animations3DClass[] PoseReactionRunDMC = Variants("PoseReactionRunDMC", 2);
	public static Animations3DClass PoseRightArmLoop = new Animations3DClass("PoseRightArmLoop");
	public static Animations3DClass PoseRightArmLoop2 = new Animations3DClass("PoseRightArmLoop2");
	public static Animations3DClass PoseRightArmLoop3 = new Animations3DClass("PoseRightArmLoop3");
	public static Animations3DClass PoseRightArmLoop4 = new Animations3DClass("PoseRightArmLoop4");
	public static Animations3DClass PoseRightArmReaction = new Animations3DClass("PoseRightArmReaction");
	public static Animations3DClass PoseRightArmReaction2 = new Animations3DClass("PoseRightArmReaction2");
	public static Animations3DClass PoseRightArmStart = new Animations3DClass("PoseRightArmStart");
	public static Animations3DClass PoseRightArmStop = new Animations3DClass("PoseRightArmStop");
	public static Animations3DClass PoseRightLegReaction = new Animations3DClass("PoseRightLegReaction");

	/// <summary>
	/// Rotation reactions are all arrays, of two, three, two and one variants.
	/// </summary>
	public static Animations3DClass[] RotateReactionBig2 = Variants("RotateReactionBig2", 2);
	public static Animations3DClass[] RotateReactionSmall1 = Variants("RotateReactionSmall1", 3);
	public static Animations3DClass[] RotateReactionSmall2 = Variants("RotateReactionSmall2", 2);
	/// <summary>
	/// An array of one still gets the suffix: RotateReactionSmall3[0] plays
	/// "RotateReactionSmall3_1", not "RotateReactionSmall3".
	/// </summary>
	public static Animations3DClass[] RotateReactionSmall3 = Variants("RotateReactionSmall3", 1);

	/// <summary>
	/// Standby is likewise read as Standby[0], whose clip is "Standby_1".
	/// </summary>
	public static Animations3DClass[] Standby = Variants("Standby", 1);

	/// <summary>
	/// Builds count new objects, one per variant. A count of 0 gives an empty array, and a negative
	/// count throws OverflowException; because this runs in the static field initializers, that
	/// surfaces as a TypeInitializationException on first use of Animation3D.
	/// </summary>
	static Animations3DClass[] Variants(string name, int count) {
		Animations3DClass[] variants = new Animations3DClass[count];
		for(int i = 0; i < count; ++i){
			// The parentheses make i + 1 an addition; without them string concatenation would
			// append i and then "1", so i = 0 would yield "Name_01" instead of "Name_1".
			variants[i] = new Animations3DClass(name + "_" + (i + 1));
		}
		return variants;
	}
}
