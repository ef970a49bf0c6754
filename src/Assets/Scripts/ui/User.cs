namespace Assets.Scripts.ui
{
    /// <summary>
    /// The player's state in the running game: GoldenScore is the gold, kept by ScoreManager.
    /// </summary>
    public static class User
    {
        public static int Score;
        public static int ExtraScore;
        public static int Health;
        public static int Level;
        public static int GoldenScore;
    }
}
