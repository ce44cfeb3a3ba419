/*
 * Holds a grid of Chess cells whose size is fixed at construction; every cell is created up front,
 * so callers can read or set type and IsBlocked through m_Board[x, y] at once.
 */
namespace DllBasicStruct
{
    /// <summary>
    /// A boardSizeX by boardSizeY grid of cells, indexed m_Board[x, y].
    /// </summary>
    public class Board
    {
        public int boardSizeX;
        public int boardSizeY;
        public Chess[,] m_Board;

        public Board(int sizeX, int sizeY)
        {
            boardSizeX = sizeX;
            boardSizeY = sizeY;
            m_Board = new Chess[sizeX, sizeY];
            for (int x = 0; x < sizeX; x++)
            {
                for (int y = 0; y < sizeY; y++)
                {
                    m_Board[x, y] = new Chess();
                }
            }
        }

        public void setBlockState(int x, int y, bool isBlocked)
        {
            m_Board[x, y].IsBlocked = isBlocked;
        }
    }
}
