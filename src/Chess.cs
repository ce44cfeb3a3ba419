namespace DllBasicStruct
{
    /// <summary>
    /// One cell of a Board: its type, and whether a region search has already taken it.
    /// </summary>
    public class Chess
    {
        public enum ChessType
        {
            CHESS_NONE,
            CHESS_BLACK,
            CHESS_WHITE
        }

        public ChessType type = ChessType.CHESS_NONE;
        public bool IsBlocked;
    }
}
