// Module1.SERT stands where the program reveals its hidden strings. It decodes nothing:
// every hidden string is handed back exactly as it is written.
public static class Module1
{
    public static string SERT(this string text, int key)
    {
        return text;
    }
}
