namespace DllBasicStruct
{
    /// <summary>
    /// A cell position on a board of sizeX by sizeY cells. Left is x-1, right x+1, up y-1 and down
    /// y+1. Each has flag is true when that neighbour lies on the board.
    /// </summary>
    public class POS
    {
        public int iposX;
        public int iposY;
        public bool isValid;
        public bool hasLeft;
        public bool hasRight;
        public bool hasUp;
        public bool hasDown;
        public bool hasLeftUp;
        public bool hasRightUp;
        public bool hasLeftDown;
        public bool hasRightDown;

        public POS(int x, int y, int sizeX, int sizeY)
        {
            iposX = x;
            iposY = y;
            isValid = x >= 0 && y >= 0 && x < sizeX && y < sizeY;
            hasLeft = isValid && x > 0;
            hasRight = isValid && x < sizeX - 1;
            hasUp = isValid && y > 0;
            hasDown = isValid && y < sizeY - 1;
            hasLeftUp = hasLeft && hasUp;
            hasRightUp = hasRight && hasUp;
            hasLeftDown = hasLeft && hasDown;
            hasRightDown = hasRight && hasDown;
        }
    }
}
