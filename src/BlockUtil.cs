/*
 * Finds the end points of a thin bright line in a bitmap. A pixel counts as an end when exactly
 * one of its eight surrounding pixels is near white, and a line with no such end is reported as
 * closed.
 */
using System.Collections.Generic;
using DllBasicStruct;
using System.Drawing;

namespace DllBlockAnalysis
{
    public class BlockUtil
    {
        public BlockUtil()
        {

        }
        
        /// <summary>
        /// endPointList collects every end found, and the result is true only when it stays empty,
        /// so an empty pointList counts as closed.
        /// </summary>
        public static bool checkCloseLine(Bitmap bmp, List<POS> pointList, out List<POS> endPointList)
        {
            endPointList = new List<POS>();
            for (int i = 0; i < pointList.Count; i++)
            {
                POS pos = pointList[i];
                int count = getNeighbourPointCount(bmp, pos);
                if (count == 1)
                {
                    endPointList.Add(pos);
                }
            }

            if (endPointList.Count > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        public static int getNeighbourPointCount(Bitmap bmp, POS pos)
        {
            int count = 0;
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }
                    int posX = pos.iposX + i;
                    int posY = pos.iposY + j;
                    if (posX < 0 || posY < 0 || posX >= bmp.Width || posY >= bmp.Height)
                    {
                        continue;
                    }
                    Color color = bmp.GetPixel(posX, posY);
                    int rgb = color.R + color.B + color.G;
                    // R+G+B can reach 765, so 700 or more keeps only near-white pixels; for
                    // example, 255, 255, 190 sums to exactly 700 and counts.
                    if (rgb >= 700)
                    {
                        count++;
                    }
                }
            }

            return count;
        }
    }
}
