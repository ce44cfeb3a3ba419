/*
 * Grows connected regions of same-type cells on a Board by breadth-first search, and draws debug
 * images of boards and point sets. Each search takes the type of its start cell. It keeps a queue
 * of cells still to expand and a list of every cell found, and flags each found cell on the board
 * through setBlockState, so the board changes as a side effect. The eight-neighbour searches test
 * neighbours directly. getBlock and getBlock4Vector instead ask getNeighbourList, which scans a
 * square window, reads the Board held by this instance and skips blocked cells. containPos and
 * contain match cells by coordinates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DllBasicStruct;
using System.Drawing;
using System.Drawing.Imaging;
using DllMath;
using DllImageUtil;
namespace DllBlockAnalysis
{
    public class BlockAnalysis
    {
        /// <summary>
        /// Board read by getNeighbourList. The search methods use their own Board argument for the
        /// start type, the eight-neighbour tests and setBlockState, so getBlock and getBlock4Vector
        /// mix two boards when the argument differs from this field.
        /// </summary>
        Board board;
        public BlockAnalysis(Board b)
        {
            board = b;
        }

        /// <summary>
        /// Debug picture on a 500 by 500 white canvas: every point of pointList is a small red
        /// square, p1 and p2 are green 4 by 4 outlines and p3 is a blue one, and the result is
        /// saved as a JPEG. GDI+ clips coordinates outside the canvas, so they raise no error and
        /// simply do not appear.
        /// </summary>
        private static void drawLineAndPoint(List<POS> pointList, POS p1, POS p2, POS p3, int id,string debugDir)
        {
            Bitmap bmp = new Bitmap(500, 500);
            Graphics graphics = Graphics.FromImage(bmp);
            SolidBrush s = new SolidBrush(Color.Red);
            Pen p = new Pen(s);
            SolidBrush s2 = new SolidBrush(Color.Green);
            Pen pen2 = new Pen(s2);
            SolidBrush s3 = new SolidBrush(Color.Blue);
            Pen pen3 = new Pen(s3);
            graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, 1000, 1000));
            for (int i = 0; i < pointList.Count; i++)
            {
                POS pos = pointList[i];
                // A 1 by 1 rectangle outline covers a 2 by 2 pixel square, which keeps single
                // points visible.
                graphics.DrawRectangle(p, new Rectangle(pos.iposX, pos.iposY, 1, 1));
            }
            graphics.DrawRectangle(pen2, new Rectangle(p1.iposX, p1.iposY, 4, 4));
            graphics.DrawRectangle(pen2, new Rectangle(p2.iposX, p2.iposY, 4, 4));
            graphics.DrawRectangle(pen3, new Rectangle(p3.iposX, p3.iposY, 4, 4));
            // debugDir is joined to the file name as is, so it must end with a path separator; id
            // 7 gives the name blocking_7.jpg inside it.
            bmp.Save(debugDir+"blocking_" + id + ".jpg", ImageFormat.Jpeg);
            // The pens, brushes, Graphics and Bitmap hold GDI+ handles, so each is disposed once
            // the file is written.
            p.Dispose(); pen2.Dispose(); pen3.Dispose();
            s.Dispose(); s2.Dispose(); s3.Dispose();
            graphics.Dispose();
            bmp.Dispose();
        }

        /// <summary>
        /// Counts how many of the up to eight surrounding cells hold CHESS_BLACK, whatever the type
        /// of posCurrent itself. A direction is looked at only when the matching has flag on
        /// posCurrent is true; the others add nothing. For example, with every flag true and black
        /// cells to the left, above and lower right, the result is 3. The board argument is used,
        /// not the field.
        /// </summary>
        public int getNeighbourCount(Board board, POS posCurrent)
        {
            POS posNeed = null;
            int count = 0;
            if (posCurrent.hasLeft)
            {
                posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY, board.boardSizeX, board.boardSizeY);
                if (board.m_Board[posNeed.iposX, posNeed.iposY].type == Chess.ChessType.CHESS_BLACK)
                {
                    count++;
                }
            }
            if (posCurrent.hasRight)
            {
                posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY, board.boardSizeX, board.boardSizeY);
                if (board.m_Board[posNeed.iposX, posNeed.iposY].type == Chess.ChessType.CHESS_BLACK)
                {
                    count++;
                }
            }
            if (posCurrent.hasUp)
            {
                posNeed = new POS(posCurrent.iposX, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                if (board.m_Board[posNeed.iposX, posNeed.iposY].type == Chess.ChessType.CHESS_BLACK)
                {
                    count++;
                }

            }
            if (posCurrent.hasDown)
            {
                posNeed = new POS(posCurrent.iposX, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                if (board.m_Board[posNeed.iposX, posNeed.iposY].type == Chess.ChessType.CHESS_BLACK)
                {
                    count++;
                }
            }
            if (posCurrent.hasLeftDown)
            {
                posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                if (board.m_Board[posNeed.iposX, posNeed.iposY].type == Chess.ChessType.CHESS_BLACK)
                {
                    count++;
                }
            }
            if (posCurrent.hasRightDown)
            {
                posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                if (board.m_Board[posNeed.iposX, posNeed.iposY].type == Chess.ChessType.CHESS_BLACK)
                {
                    count++;
                }
            }
            if (posCurrent.hasLeftUp)
            {
                posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                if (board.m_Board[posNeed.iposX, posNeed.iposY].type == Chess.ChessType.CHESS_BLACK)
                {
                    count++;
                }
            }
            if (posCurrent.hasRightUp)
            {
                posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                if (board.m_Board[posNeed.iposX, posNeed.iposY].type == Chess.ChessType.CHESS_BLACK)
                {
                    count++;
                }
            }

            // The result ranges from 0 to 8, and diagonal neighbours count the same as straight
            // ones.
            return count;
        }


        /// <summary>
        /// Breadth first search over the eight neighbours, like getBlock_GridLine, but with no size
        /// limit. It stops once a newly added cell lies within distance 2 of endPos. If endPos
        /// is never approached, it runs until the whole connected region is found.
        /// </summary>
        public List<POS> getSubBlock_GridLine( Board board, POS pos,  POS endPos)
        {
            // The non-generic Queue stores objects, so each dequeued item is cast back to POS.
            Queue queue = new Queue();
            List<POS> blockPointList = new List<POS>();
            queue.Enqueue(pos);
            // The start cell is listed and flagged before the loop, so the neighbour tests below
            // see it as already found and never add it twice.
            board.setBlockState(pos.iposX, pos.iposY,true);
            blockPointList.Add(pos);
            // Only cells of the start cell's type join the region; any other type stops growth in
            // that direction.
            Chess.ChessType type = board.m_Board[pos.iposX, pos.iposY].type;
            // There is no size cap here: the loop ends only when the queue empties, either on its
            // own or through the clear below.
            while (queue.Count > 0)
            {
                POS posNeed = null;
                // Marks where the cells added while expanding posCurrent begin, so the distance
                // test below looks only at the new ones. Earlier cells were tested in their own
                // rounds, and the start cell, at index 0, is never tested.
                int firstAdded = blockPointList.Count;
                POS posCurrent = (POS)queue.Dequeue();
                #region eight neighbours
                // Offsets: left is x-1, up is y-1 and down is y+1, so the eight branches cover
                // every cell whose x and y each differ by at most 1.
                if (posCurrent.hasLeft)
                {
                    posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY, board.boardSizeX, board.boardSizeY);
                    // A neighbour is taken only when it is neither waiting in the queue nor
                    // already in the list, and it has the region type. Both checks match by
                    // coordinates, since each POS here is a new object. The same test guards each
                    // of the eight directions below.
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY,true);
                    }
                }

                if (posCurrent.hasRight)
                {
                    posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed); 
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasUp)
                {
                    posNeed = new POS(posCurrent.iposX, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }

                }
                if (posCurrent.hasDown)
                {
                    posNeed = new POS(posCurrent.iposX, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasLeftDown)
                {
                    posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasRightDown)
                {
                    posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasLeftUp)
                {
                    posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed); 
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasRightUp)
                {
                    posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                #endregion
                // Every cell added in this round is compared with endPos, and emptying the queue
                // ends the search.
                for (int i = firstAdded; i < blockPointList.Count; i++)
                {
                    // QtMath.getDistance compares endPos with each new cell; a value of 2 or less
                    // counts as reaching it.
                    float dis = QtMath.getDistance(endPos, blockPointList[i]);
                    if (dis <= 2)
                    {
                        // Emptying the queue makes the while condition false, so the list is
                        // returned at once, including the close cell and any others added in the
                        // same round.
                        queue.Clear();
                        break;
                    }
                }
            }
            return blockPointList;
        }
        /// <summary>
        /// Eight-neighbour breadth-first search of same-type cells, capped by maxCount. The cap is
        /// tested only before a cell is expanded, so one expansion can overshoot it by up to 7. For
        /// example, with maxCount 2 the start's expansion may add 8 cells, giving 9. The board's
        /// blocked flags are not consulted.
        /// </summary>
        public List<POS> getBlock_GridLine(Board board, POS pos, int maxCount)
        {
            Queue queue = new Queue();
            List<POS> blockPointList = new List<POS>();
            // The start cell is flagged and listed even when maxCount is 0, so the result is never
            // empty.
            queue.Enqueue(pos);
            board.setBlockState(pos.iposX, pos.iposY, true);
            blockPointList.Add(pos);
            Chess.ChessType type = board.m_Board[pos.iposX, pos.iposY].type;
            // Both conditions are needed. An empty queue means the region is complete; reaching
            // maxCount ends early with a partial region, and the cells still queued are left out.
            while (queue.Count > 0&&blockPointList.Count<maxCount)
            {
                POS posNeed = null;
                // Cells leave the queue in the order they were found, so under a cap the result
                // keeps the cells reached in the fewest steps from the start.
                POS posCurrent = (POS)queue.Dequeue();
                #region eight neighbours
                if (posCurrent.hasLeft)
                {
                    posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }

                if (posCurrent.hasRight)
                {
                    posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasUp)
                {
                    posNeed = new POS(posCurrent.iposX, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }

                }
                if (posCurrent.hasDown)
                {
                    posNeed = new POS(posCurrent.iposX, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasLeftDown)
                {
                    posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasRightDown)
                {
                    posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasLeftUp)
                {
                    posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasRightUp)
                {
                    posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                #endregion
            }
            // The list is in discovery order, with the start cell first.
            return blockPointList;
        }



        /// <summary>
        /// Same breadth-first growth as getBlock, but neighbours come from a square window of
        /// half-width searchRange. Cells of the same type up to searchRange apart therefore join
        /// one region even across cells of another type. With searchRange 2, one expansion scans 25
        /// positions and can add up to 24 cells, so with maxCount 2 the result may reach 25.
        /// </summary>
        public List<POS> getBlock4Vector(ref Board board, POS pos, int maxCount, int searchRange = 1)
        {
            Queue queue = new Queue();
            List<POS> blockPointList = new List<POS>();
            queue.Enqueue(pos);
            board.setBlockState(pos.iposX, pos.iposY, true);
            blockPointList.Add(pos);
            Chess.ChessType type = board.m_Board[pos.iposX, pos.iposY].type;
            while (queue.Count > 0 && blockPointList.Count < maxCount)
            {
                // Cells leave in discovery order, so under a cap the result favours cells reached
                // in fewer expansions.
                POS posCurrent = (POS)queue.Dequeue();

                // getNeighbourList already drops cells in blockPointList and cells whose IsBlocked
                // is set, so only the queue check is made here.
                List<POS> lst = getNeighbourList(blockPointList, posCurrent, searchRange, type, board.boardSizeX, board.boardSizeY);
                for (int ii = 0; ii < lst.Count; ii++)
                {
                    POS posSel = lst[ii];

                    if (!contain(queue, posSel) )
                    {
                        queue.Enqueue(posSel);
                        blockPointList.Add(posSel);
                        board.setBlockState(posSel.iposX, posSel.iposY, true);
                    }
                }
            }
            // Every returned cell, the start included, has been passed to setBlockState with true.
            return blockPointList;
        }

        /// <summary>
        /// Paints a 64 by 64 thumbnail of the cells of one type, with (px, py) marked, into a grid
        /// of tiles on bmp through ImageUtil.drawImage.
        /// </summary>
        private void DrawProcess(ref Bitmap bmp,Board board, Chess.ChessType type,int id, int px,int py)
        {

            // id picks the tile: the ones digit is the column and the rest is the row. So id 23
            // goes to column 3, row 2, and ten tiles fill each row.
            int x = id % 10;
            int y = id / 10;
            Graphics graphics = Graphics.FromImage(bmp);


            Bitmap bmpLittle = genLittleBmp(board, type,px,py);
            // ImageUtil.drawImage receives the thumbnail together with the tile indices; it
            // decides how the tiles are laid out.
            ImageUtil.drawImage(0, 64, 1, graphics, bmp, bmpLittle, x, y, false);
            bmpLittle.Dispose();
            graphics.Dispose();
        }

        /// <summary>
        /// Builds the thumbnail by reading only board cells 0 to 63 on each axis. m_Board must
        /// therefore be at least 64 by 64, and x and y must lie in 0 to 63, or SetPixel throws.
        /// Matching cells become black on white.
        /// </summary>
        private Bitmap genLittleBmp(Board board, Chess.ChessType type,int x,int y)
        {
            Bitmap bmp = new Bitmap(64,64);
            Graphics graphics = Graphics.FromImage(bmp);
            graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, 64, 64));
            // The Graphics is needed only for the white fill; the pixels below are written with
            // SetPixel, so it is disposed first.
            graphics.Dispose();
            for (int i = 0; i < 64; i++)
            {
                for (int j = 0; j < 64; j++)
                {
                    if (board.m_Board[i, j].type == type)
                    {
                        bmp.SetPixel(i, j, Color.Black);
                    }
                }
            }

            // The red marker is set after the loop, so it replaces a black pixel at the same spot.
            bmp.SetPixel(x, y, Color.Red);
            return bmp;
        }
        

        /// <summary>
        /// Breadth-first region growth that gets neighbours from getNeighbourList with range 1.
        /// Unlike the eight-neighbour methods, it also skips cells whose IsBlocked is set and reads
        /// types from the instance's board field. maxCount is checked before each expansion, so the
        /// result can overshoot it by up to 7, as in getBlock_GridLine.
        /// </summary>
        public List<POS> getBlock(Board board, POS pos, int maxCount, int threadId = 0)
        {
            Queue queue = new Queue();
            List<POS> blockPointList = new List<POS>();
            queue.Enqueue(pos);
            board.setBlockState(pos.iposX, pos.iposY, true);
            blockPointList.Add(pos);
            Chess.ChessType type = board.m_Board[pos.iposX, pos.iposY].type;
            POS posCurrent =null;
            while (queue.Count > 0 && blockPointList.Count < maxCount)
            {
                posCurrent = (POS)queue.Dequeue();
                // Range 1 scans the 3 by 3 window around posCurrent; its centre is already listed,
                // so at most 8 cells come back.
                int range = 1;
                List<POS> lst = getNeighbourList(blockPointList, posCurrent, range, type, board.boardSizeX, board.boardSizeY);
                for (int ii = 0; ii < lst.Count; ii++)
                {
                    POS posSel = lst[ii];
                    // Each accepted cell enters the queue and the list at the same moment and is
                    // flagged at once, so the list always includes every queued cell.
                    if (!contain(queue, posSel) && !containPos(blockPointList, posSel))
                    {
                        queue.Enqueue(posSel);
                        blockPointList.Add(posSel);
                        board.setBlockState(posSel.iposX, posSel.iposY, true);
                    }
                }
            }
            return blockPointList;
        }


        /// <summary>
        /// Eight-neighbour breadth-first search with the same tests, cap, overshoot and
        /// setBlockState side effect as getBlock_GridLine; each branch declares its own posNeed.
        /// </summary>
        public List<POS> getBlockOld(Board board, POS pos, int maxCount, int threadId = 0)
        {
            Queue queue = new Queue();
            List<POS> blockPointList = new List<POS>();
            queue.Enqueue(pos);
            board.setBlockState(pos.iposX, pos.iposY, true);
            blockPointList.Add(pos);
            Chess.ChessType type = board.m_Board[pos.iposX, pos.iposY].type;
            POS posCurrent = null;
            while (queue.Count > 0 && blockPointList.Count < maxCount)
            {
                posCurrent = (POS)queue.Dequeue();
                #region eight neighbours
                if (posCurrent.hasLeft)
                {
                    POS posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }

                if (posCurrent.hasRight)
                {
                    POS posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasUp)
                {
                    POS posNeed = new POS(posCurrent.iposX, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }

                }
                if (posCurrent.hasDown)
                {
                    POS posNeed = new POS(posCurrent.iposX, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasLeftDown)
                {
                    POS posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasRightDown)
                {
                    POS posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasLeftUp)
                {
                    POS posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasRightUp)
                {
                    POS posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                #endregion
            }
            return blockPointList;
        }

        /// <summary>
        /// Writes a debug image of one block: every block cell is white, and all other pixels keep
        /// the new bitmap's initial value. Every cell must lie within bmpWidth by bmpHeight or
        /// SetPixel throws. The file goes, through ImageUtil.saveBmp, to a fixed folder under a
        /// name built from id.
        /// </summary>
        private void DrawBlock(List<POS> block, int bmpWidth, int bmpHeight, int id)
        {
            Bitmap bmp = new Bitmap(bmpWidth, bmpHeight);
            for (int i = 0; i < block.Count; i++)
            {
                POS pos = block[i];
                bmp.SetPixel(pos.iposX, pos.iposY, Color.White);
            }
            ImageUtil.saveBmp("d:\\temp\\block" + id + ".jpg", bmp);
            bmp.Dispose();
        }
        /// <summary>
        /// Eight-neighbour breadth-first search with the same type test, maxCount cap, overshoot of
        /// up to 7 cells and setBlockState side effect as getBlock_GridLine.
        /// </summary>
        public List<POS> getBlock_rigid(Board board, POS pos, int maxCount)
        {
            Queue queue = new Queue();
            List<POS> blockPointList = new List<POS>();
            queue.Enqueue(pos);
            board.setBlockState(pos.iposX, pos.iposY,true);
            blockPointList.Add(pos);
            Chess.ChessType type = board.m_Board[pos.iposX, pos.iposY].type;
            while (queue.Count > 0 && blockPointList.Count < maxCount)
            {
                POS posNeed = null;
                POS posCurrent = (POS)queue.Dequeue();
                #region eight neighbours
                if (posCurrent.hasLeft)
                {
                    posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY,true);
                    }
                }

                if (posCurrent.hasRight)
                {
                    posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed); 
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasUp)
                {
                    posNeed = new POS(posCurrent.iposX, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }

                }
                if (posCurrent.hasDown)
                {
                    posNeed = new POS(posCurrent.iposX, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasLeftDown)
                {
                    posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasRightDown)
                {
                    posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY + 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasLeftUp)
                {
                    posNeed = new POS(posCurrent.iposX - 1, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed); 
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                if (posCurrent.hasRightUp)
                {
                    posNeed = new POS(posCurrent.iposX + 1, posCurrent.iposY - 1, board.boardSizeX, board.boardSizeY);
                    if (!contain(queue, posNeed) && !containPos(blockPointList, posNeed) && (board.m_Board[posNeed.iposX, posNeed.iposY].type == type))
                    {
                        queue.Enqueue(posNeed);
                        blockPointList.Add(posNeed);
                        board.setBlockState(posNeed.iposX, posNeed.iposY, true);
                    }
                }
                #endregion
            }
            return blockPointList;
        }


        /// <summary>
        /// 设置点集的邻居点，点集list中的邻居若已经在点集中，则不会加入到返回列表中
        /// </summary>
        private List<POS> getNeighbourList(List<POS> chessBlock, POS pos, int range, Chess.ChessType type, int boardWidth, int boardHeight)
        {
            List<POS> lst = new List<POS>();
            int cx = pos.iposX;
            int cy = pos.iposY;
            // Scans the (2*range+1) by (2*range+1) square centred on pos, centre included; for
            // range 1 at (5,5) that is x and y from 4 to 6, nine positions.
            for (int x = cx - range; x <= cx + range; x++)
            {
                for (int y = cy - range; y <= cy + range; y++)
                {
                    // A POS is built for every coordinate in the window, and only those reporting
                    // isValid are looked up in m_Board.
                    POS newPos = new POS(x, y, boardWidth, boardHeight);
                    if (newPos.isValid)
                    {
                        // The type and blocked flag come from this instance's board field, not
                        // from the Board the caller is searching.
                        Chess.ChessType otherType = board.m_Board[newPos.iposX, newPos.iposY].type;
                        bool isBlocked = board.m_Board[newPos.iposX, newPos.iposY].IsBlocked;
                        // A cell is returned when it has the wanted type, is not yet in chessBlock
                        // and is not blocked. The queue is not consulted here; the callers do
                        // that.
                        if ((otherType == type) && (!containPos(chessBlock, newPos)) && isBlocked == false)
                        {
                            lst.Add(newPos);
                        }
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// Linear search by coordinates rather than by reference, since every neighbour is a fresh
        /// POS object; a null list or pos counts as not found. The cost grows with the list, so a
        /// search over n cells does work roughly proportional to n squared.
        /// </summary>
        private bool containPos(List<POS> list, POS pos)
        {
            if ((list == null) || (pos == null))
            {
                return false;
            }
            for (int i = 0; i < list.Count; i++)
            {
                POS temp = list[i];
                if ((temp.iposX == pos.iposX) && (temp.iposY == pos.iposY))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// judge whether the queue contains the POS
        /// </summary>
        private bool contain(Queue list, POS pos)
        {
            if ((list == null) || (pos == null))
            {
                return false;
            }
            // Queue has no indexer, so ToArray copies its current contents for a coordinate scan
            // in queue order. That copy costs time in proportion to the queue length on every
            // call.
            object[] temp=list.ToArray();
            for (int i = 0; i <temp.Length; i++)
            {
                // Only POS objects are enqueued in this class, so the as cast yields a POS here; a
                // null list or pos has already been answered with false above.
                POS temppos =temp[i] as POS;
                if ((temppos.iposX == pos.iposX) && (temppos.iposY == pos.iposY))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
