/*
 * Holds four optional analysis points (top and bottom of wall, left and right slab), each an
 * on/off flag with an integer location, and converts a location into a tenth-point position along
 * a wall or a slab. The constructor starts every point switched off. Each setter either switches
 * one point on at the given location or switches it off. The two conversion methods do not read
 * the stored points; they work only on the location passed in.
 */
using System;
using SolmeVan.Structural_Model;

namespace SolmeVan.Critical_Sections
{
    [Serializable]
    public class AnalysisPoints
    {
        public AnalysisPoints()
        {
            TopOfWall = new AnalysisPoint { apply = false };
            BottomOfWall = new AnalysisPoint { apply = false };
            LeftSlab = new AnalysisPoint { apply = false };
            RightSlab = new AnalysisPoint { apply = false };
        }


        public AnalysisPoint TopOfWall;
        public AnalysisPoint BottomOfWall;

        public AnalysisPoint LeftSlab;
        public AnalysisPoint RightSlab;


        public void SetLeft(int loc, bool include)
        {
            // When a point is excluded its location is also reset to 0, so a disabled point never
            // keeps a location from an earlier call.
            if (include == false)
            {
                LeftSlab.apply = false;
                LeftSlab.location = 0;
                return;
            }
            LeftSlab.apply = true;
            LeftSlab.location = loc;
        }
        public void SetRight(int loc, bool include)
        {
            if (include == false)
            {
                RightSlab.apply = false;
                RightSlab.location = 0;
                return;
            }
            RightSlab.apply = true;
            RightSlab.location = loc;
        }
        public void SetTop(int loc, bool include)
        {
            if (include == false)
            {
                TopOfWall.apply = false;
                TopOfWall.location = 0;
                return;
            }
            TopOfWall.apply = true;
            TopOfWall.location = loc;
        }
        public void SetBottom(int loc, bool include)
        {
            if (include == false)
            {
                BottomOfWall.apply = false;
                BottomOfWall.location = 0;
                return;
            }
            BottomOfWall.apply = true;
            BottomOfWall.location = loc;
        }

        public double GetRelativeWallLocation(int loc, double ClearHeight, double TopSlab, double BottomSlab, bool fromBottom)
        {
            //geometry
            double height = (TopSlab + BottomSlab) * 0.5 + (ClearHeight * 12);
            // Height is the clear height in feet times 12 plus half of each slab thickness, the
            // centre-to-centre height. For example, clear height 10 with 12 and 12 slabs gives
            // 132, and loc 66 from the bottom gives 66/132*10 = 5.0. A zero height gives infinity
            // or NaN, not an exception.
            if (fromBottom)
                return (loc) / (height) * 10; //convert to tenth points
            // Measured from the top, the location is taken from the far end: loc 33 with height
            // 132 gives (132-33)/132*10 = 7.5.
            return (height - loc) / (height) * 10;
        }

        public double GetRelativeSlabLocation(int loc, double ClearSpan, double ExtWall, bool fromLeft)
        {
            //geometry
            double width = ExtWall + (ClearSpan * 12);
            // Width adds one ExtWall to the clear span in inches. For example, span 10 with
            // ExtWall 12 gives 132, so loc 33 is 2.5 from the left or 7.5 from the right.
            if (fromLeft)
                return (loc) / (width) * 10; //convert to tenth points
            return (width - loc) / (width) * 10;
        }

    }
}
