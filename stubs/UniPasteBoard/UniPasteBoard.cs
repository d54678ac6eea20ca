// Stand-in for the clipboard plug-in: the phone's clipboard, kept in memory.
public static class UniPasteBoard
{
	static string text = string.Empty;

	public static string GetClipBoardString() { return text; }

	public static void SetClipBoardString(string value) { text = value ?? string.Empty; }
}
