namespace PMod
{
    /// <summary>
    /// Load keeps no state of its own; all setup goes through that one Instance read.
    /// </summary>
    public static class PModLoader
    {
        // Called once by the game: the hotkeys' fields create the rest of the mod.
        public static void Load() { _ = Debug.DebugGlobalHotkeys.Instance; }
    }
}
