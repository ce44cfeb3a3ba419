/*
 * Tests BlockAnalysis on boards drawn as text. Each test builds a board, runs a search from a
 * start POS and compares the returned cells as sorted "x,y" strings, so the order in which a
 * search returns cells doesn't matter. The searches table runs the same capped-search expectations
 * against four methods, and passes search.Key to the assertions so that a failure names the
 * method. A fresh board and BlockAnalysis are made for each call, because the expectations depend
 * on which cells are already blocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DllBasicStruct;
using DllBlockAnalysis;
using Xunit;

public class BlockAnalysisTests
{
    // Builds a board from rows of text: 'B' is black, 'W' white, anything else empty.
    static Board makeBoard(params string[] rows)
    {
        Board board = new Board(rows[0].Length, rows.Length);
        for (int y = 0; y < rows.Length; y++)
        {
            for (int x = 0; x < rows[y].Length; x++)
            {
                board.m_Board[x, y].type = rows[y][x] == 'B' ? Chess.ChessType.CHESS_BLACK
                    : rows[y][x] == 'W' ? Chess.ChessType.CHESS_WHITE : Chess.ChessType.CHESS_NONE;
            }
        }
        return board;
    }

    static POS at(Board board, int x, int y)
    {
        return new POS(x, y, board.boardSizeX, board.boardSizeY);
    }

    static string[] cells(List<POS> block)
    {
        return block.Select(p => p.iposX + "," + p.iposY).OrderBy(s => s).ToArray();
    }

    // Each capped search, called on a fresh board as a caller would.
    static readonly Dictionary<string, Func<BlockAnalysis, Board, POS, int, List<POS>>> searches =
        new Dictionary<string, Func<BlockAnalysis, Board, POS, int, List<POS>>>
        {
            { "getBlock_GridLine", (a, b, p, max) => a.getBlock_GridLine(b, p, max) },
            { "getBlock_rigid", (a, b, p, max) => a.getBlock_rigid(b, p, max) },
            { "getBlockOld", (a, b, p, max) => a.getBlockOld(b, p, max) },
            { "getBlock", (a, b, p, max) => a.getBlock(b, p, max) },
        };

    [Fact]
    public void getNeighbourCount_counts_black_neighbours_inside_the_board()
    {
        // With a white centre in a black ring, (1,1) counts all 8 neighbours. The corners (0,0)
        // and (2,2) count 2, because neither the white centre nor off-board cells are counted, and
        // the edge cell (2,1) counts 4 of its 5.
        Board board = makeBoard("BBB", "BWB", "BBB");
        BlockAnalysis analysis = new BlockAnalysis(board);
        Assert.Equal(8, analysis.getNeighbourCount(board, at(board, 1, 1)));
        Assert.Equal(2, analysis.getNeighbourCount(board, at(board, 0, 0)));
        Assert.Equal(2, analysis.getNeighbourCount(board, at(board, 2, 2)));
        Assert.Equal(4, analysis.getNeighbourCount(board, at(board, 2, 1)));
    }

    [Fact]
    public void capped_searches_find_the_connected_region_of_the_start_type_and_block_it()
    {
        foreach (var search in searches)
        {
            // From (0,0) the expected region reaches (2,2) only by the diagonal step from (1,1).
            // The black cells at (4,0) and (4,1) are cut off by empty cells and the white (3,1),
            // so they must stay unblocked.
            Board board = makeBoard(
                "BB..B",
                ".B.WB",
                "..B..",
                "W....");
            List<POS> block = search.Value(new BlockAnalysis(board), board, at(board, 0, 0), 100);
            Assert.Equal(new[] { "0,0", "1,0", "1,1", "2,2" }, cells(block));
            Assert.All(block, p => Assert.True(board.m_Board[p.iposX, p.iposY].IsBlocked, search.Key));
            Assert.False(board.m_Board[4, 0].IsBlocked, search.Key);
        }
    }

    [Fact]
    public void capped_searches_check_maxCount_only_before_each_cell_is_taken()
    {
        foreach (var search in searches)
        {
            Board board = makeBoard("BBBBB", "BBBBB", "BBBBB", "BBBBB", "BBBBB");
            Assert.Single(search.Value(new BlockAnalysis(board), board, at(board, 2, 2), 1));
            board = makeBoard("BBBBB", "BBBBB", "BBBBB", "BBBBB", "BBBBB");
            // With maxCount 2 the expected result is the start and all 8 of its neighbours: the
            // cap stops further growth but doesn't cut short the neighbours of a cell already
            // taken.
            Assert.Equal(9, search.Value(new BlockAnalysis(board), board, at(board, 2, 2), 2).Count);
        }
    }

    [Fact]
    public void getBlock_passes_over_cells_an_earlier_search_blocked_and_getBlockOld_does_not()
    {
        Board board = makeBoard("BBB", "...");
        BlockAnalysis analysis = new BlockAnalysis(board);
        // This first search blocks all three black cells, so the second getBlock gets back only
        // its start cell, while getBlockOld still returns all three.
        analysis.getBlock(board, at(board, 0, 0), 100);
        Assert.Single(analysis.getBlock(board, at(board, 0, 0), 100));
        Assert.Equal(3, analysis.getBlockOld(board, at(board, 0, 0), 100).Count);
    }

    [Fact]
    public void getSubBlock_GridLine_stops_near_endPos_and_covers_the_region_when_it_is_far()
    {
        Board board = makeBoard("BBBBBBBBBBBB", "............");
        List<POS> block = new BlockAnalysis(board).getSubBlock_GridLine(board, at(board, 0, 0), at(board, 5, 0));
        // (3,0) is the first cell added within distance 2 of (5,0).
        Assert.Equal(new[] { "0,0", "1,0", "2,0", "3,0" }, cells(block));

        board = makeBoard("BBBBBBBBBBBB", "............");
        // endPos lies far off the 12 by 2 board and is valid only against its own 200 by 200 size,
        // so the search is expected to take the whole black row.
        block = new BlockAnalysis(board).getSubBlock_GridLine(board, at(board, 0, 0), new POS(100, 100, 200, 200));
        Assert.Equal(12, block.Count);
    }

    [Fact]
    public void getBlock4Vector_bridges_gaps_within_searchRange()
    {
        // Without a range only the touching pair is found. With range 2, (3,0) joins across one
        // empty cell, but (6,0), two empty cells further on, does not.
        Board board = makeBoard("BB.B..B", ".......");
        List<POS> block = new BlockAnalysis(board).getBlock4Vector(ref board, at(board, 0, 0), 100);
        Assert.Equal(new[] { "0,0", "1,0" }, cells(block));

        board = makeBoard("BB.B..B", ".......");
        block = new BlockAnalysis(board).getBlock4Vector(ref board, at(board, 0, 0), 100, 2);
        Assert.Equal(new[] { "0,0", "1,0", "3,0" }, cells(block));
    }
}
