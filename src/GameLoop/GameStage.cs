/*
 * Lists seven game stages, declared from Start through Action, Spawn, Move, Battle and Merge to
 * End.
 */
namespace GameLoop {
    public enum GameStage {
        Start,
        Action,
        Spawn,
        Move,
        Battle,
        Merge,
        End
    }
}
