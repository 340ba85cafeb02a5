/*
 * Defines four action card kinds: LoseMoney, LoseFood, Barrier and Troops.
 */
namespace Actions.Cards {
    public enum ActionCardType {
        LoseMoney, LoseFood, Barrier, Troops
    }
}
