public static class StringFormatter
{
    public static string formatString(string s, int lineCharacterLength)
    {
        char[] delimiterChars = { ' ' };
        string[] words = s.Split(delimiterChars);

        string formattedString = string.Empty;

        int lineCharacterCounter = 0;

        foreach (string word in words)
        {
            // The counter includes the first word's leading space, so with limit 6 "ab cd ef"
            // becomes "ab cd\nef".
            if ((lineCharacterCounter + word.Length + 1) <= lineCharacterLength)
            {
                formattedString = formattedString + " " + word;

                lineCharacterCounter = lineCharacterCounter + (word.Length + 1);
            }
            else
            {
                formattedString = formattedString + "\n" + word;

                lineCharacterCounter = word.Length;
            }
        }

        // Strips the separator that was placed before the first word.
        return formattedString.Remove(0, 1);
    }
}
