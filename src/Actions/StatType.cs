namespace Actions {
    /// <summary>
    /// The stats an action changes; StatsManager.UpdateStats has a case for each.
    /// </summary>
    public enum StatType {
        FOOD, GOLD, TREE, SUSPICION, SPAWN_RATE, EVENT_COUNT, MOVE, MUSHROOM, BARRIER, KILL
    }
}
