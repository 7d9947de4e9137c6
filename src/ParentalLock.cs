// Whether the parental lock is showing; while it is, the menu ignores the back button.
public static class ParentalLock {
	public static bool visible;
}
