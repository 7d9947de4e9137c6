// An inclusive range of integers, handed to Randomizer.
public class NumberRange {
	public int min;
	public int max;
}
