namespace Obsalin
{
    // The program's menu is not in these sources: only what the detail run calls.
    public class FrmMenu
    {
        public static void Test(string account, string count)
        {
            App.Debug(account + ": " + count, nameof(Test));
        }
    }
}
