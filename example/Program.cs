/*
 * Builds a 6 by 4 board from the text rows, runs each BlockAnalysis region search from a chosen
 * start cell and prints the cells it returns. It then draws two point sets as white pixels on a 20
 * by 20 black bitmap and prints whether BlockUtil.checkCloseLine finds each one closed. makeBoard
 * is called again before every search, so no search sees cells that an earlier one changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DllBasicStruct;
using DllBlockAnalysis;

class Program
{
    // 'B' is black, 'W' white, '.' empty.
    static readonly string[] rows =
    {
        "BB...W",
        ".B.B.W",
        "......",
        "BBBB.W",
    };

    static Board makeBoard()
    {
        // Width is the first row's length and height is the row count, so rows[y][x] lands in
        // m_Board[x, y]; every row must be as long as the first.
        Board board = new Board(rows[0].Length, rows.Length);
        for (int y = 0; y < rows.Length; y++)
        {
            for (int x = 0; x < rows[y].Length; x++)
            {
                // Any character other than 'B' or 'W', such as '.', leaves the cell CHESS_NONE.
                board.m_Board[x, y].type = rows[y][x] == 'B' ? Chess.ChessType.CHESS_BLACK
                    : rows[y][x] == 'W' ? Chess.ChessType.CHESS_WHITE : Chess.ChessType.CHESS_NONE;
            }
        }
        return board;
    }

    static void print(string name, List<POS> block)
    {
        Console.WriteLine(name + ": " + string.Join(" ", block.ConvertAll(p => "(" + p.iposX + "," + p.iposY + ")")));
    }

    static POS at(int x, int y)
    {
        // The POS is sized like the board, so its edge flags match the board's borders.
        return new POS(x, y, rows[0].Length, rows.Length);
    }

    static void Main()
    {
        // Every search marks the cells it takes, so each one gets a fresh board.
        Board board = makeBoard();
        BlockAnalysis analysis = new BlockAnalysis(board);
        Console.WriteLine("getNeighbourCount (1,0): " + analysis.getNeighbourCount(board, at(1, 0)));
        print("getBlock_GridLine", analysis.getBlock_GridLine(board, at(0, 0), 100));
        board = makeBoard();
        print("getBlock_rigid", new BlockAnalysis(board).getBlock_rigid(board, at(5, 0), 100));
        board = makeBoard();
        print("getBlockOld", new BlockAnalysis(board).getBlockOld(board, at(0, 3), 100));
        board = makeBoard();
        print("getBlock", new BlockAnalysis(board).getBlock(board, at(0, 3), 2));
        board = makeBoard();
        print("getSubBlock_GridLine", new BlockAnalysis(board).getSubBlock_GridLine(board, at(0, 3), at(3, 3)));
        board = makeBoard();
        print("getBlock4Vector range 2", new BlockAnalysis(board).getBlock4Vector(ref board, at(0, 0), 100, 2));

        List<POS> closed = new List<POS>();
        List<POS> open = new List<POS>();
        // For i from 2 to 5 the four adds trace the sides of a square ring with corners (2,2) and
        // (6,6), 16 pixels in all, while open gets the straight run from (12,10) to (15,10).
        for (int i = 2; i < 6; i++)
        {
            closed.AddRange(new[] { new POS(i, 2, 20, 20), new POS(6, i, 20, 20), new POS(i + 1, 6, 20, 20), new POS(2, i + 1, 20, 20) });
            open.Add(new POS(i + 10, 10, 20, 20));
        }
        Bitmap bmp = new Bitmap(20, 20);
        // The fill makes black every pixel that is not drawn below.
        Graphics.FromImage(bmp).Clear(Color.Black);
        foreach (POS pos in closed) bmp.SetPixel(pos.iposX, pos.iposY, Color.White);
        foreach (POS pos in open) bmp.SetPixel(pos.iposX, pos.iposY, Color.White);
        List<POS> endPoints;
        Console.WriteLine("checkCloseLine closed: " + BlockUtil.checkCloseLine(bmp, closed, out endPoints));
        bool isClosed = BlockUtil.checkCloseLine(bmp, open, out endPoints);
        print("checkCloseLine open: " + isClosed + ", end points", endPoints);
    }
}
