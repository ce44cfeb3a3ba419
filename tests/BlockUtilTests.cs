/*
 * Tests BlockUtil's pixel checks on 10 by 10 bitmaps, where draw paints the given points over a
 * black background and line builds a horizontal run of points; the colours used show which shades
 * count as white.
 */
using System.Collections.Generic;
using System.Drawing;
using DllBasicStruct;
using DllBlockAnalysis;
using Xunit;

public class BlockUtilTests
{
    // Draws the points on a black bitmap in the given colour.
    static Bitmap draw(List<POS> points, Color color)
    {
        Bitmap bmp = new Bitmap(10, 10);
        // The using block disposes the Graphics before SetPixel touches the bitmap.
        using (Graphics graphics = Graphics.FromImage(bmp))
        {
            graphics.Clear(Color.Black);
        }
        foreach (POS pos in points)
        {
            bmp.SetPixel(pos.iposX, pos.iposY, color);
        }
        return bmp;
    }

    static List<POS> line(int fromX, int toX, int y)
    {
        List<POS> points = new List<POS>();
        for (int x = fromX; x <= toX; x++)
        {
            points.Add(new POS(x, y, 10, 10));
        }
        return points;
    }

    [Fact]
    public void checkCloseLine_tells_closed_from_open_lines()
    {
        List<POS> ring = new List<POS>();
        // For i from 2 to 4 the four adds trace a square ring with corners (2,2) and (5,5), 12
        // pixels in all.
        for (int i = 2; i < 5; i++)
        {
            ring.Add(new POS(i, 2, 10, 10));
            ring.Add(new POS(5, i, 10, 10));
            ring.Add(new POS(i + 1, 5, 10, 10));
            ring.Add(new POS(2, i + 1, 10, 10));
        }
        List<POS> endPoints;
        Assert.True(BlockUtil.checkCloseLine(draw(ring, Color.FromArgb(240, 240, 230)), ring, out endPoints));
        Assert.Empty(endPoints);

        // An open line along the top edge, where neighbours outside the image are skipped.
        List<POS> open = line(0, 6, 0);
        Assert.False(BlockUtil.checkCloseLine(draw(open, Color.White), open, out endPoints));
        Assert.Equal(new[] { 0, 6 }, endPoints.ConvertAll(p => p.iposX));

        // An empty point list on a blank bitmap counts as closed, with no end points.
        Assert.True(BlockUtil.checkCloseLine(new Bitmap(10, 10), new List<POS>(), out endPoints));
        Assert.Empty(endPoints);
    }

    [Fact]
    public void getNeighbourPointCount_counts_only_near_white_pixels()
    {
        List<POS> points = line(3, 5, 4);
        // The middle point (4,4) has its two drawn neighbours counted in (240,240,230) but none in
        // (230,230,230).
        Assert.Equal(2, BlockUtil.getNeighbourPointCount(draw(points, Color.FromArgb(240, 240, 230)), points[1]));
        Assert.Equal(0, BlockUtil.getNeighbourPointCount(draw(points, Color.FromArgb(230, 230, 230)), points[1]));
    }
}
