/*
 * Names barrier kinds for map locations; None, as value 0, is the enum's default.
 */
namespace Map.Locations.Data {
    public enum BarrierType {
        None, Wood, Mushroom
    }
}
