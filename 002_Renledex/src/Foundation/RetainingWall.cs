using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Renledex.Force;
using Renledex.Geometry;
using Renledex.Material;
using Renledex.Reinforcement;

namespace Renledex.Foundation
{
    /// <summary>
    /// Cantilever retaining (wing) wall: a stem on a spread footing with backfill over the heel
    /// and an optional front fill over the toe. Lengths are in ft, covers and spacings in in,
    /// f'c, fy, Ec and Es in ksi, unit weights in kcf, friction and slope angles in degrees
    /// (soil phi in radians), forces in kip/ft, moments in kip-ft/ft, pressures in ksf.
    /// The origin is the bottom of the toe, x runs toward the heel and y up.
    /// </summary>
    [Serializable]
    public abstract class RetainingWall : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Earth pressure theory; the window's combo boxes list them in this order.
        /// </summary>
        public enum LateralEarthTheory { Rankine, Coulomb, AtRest, EquivFluid }

        /// <summary>
        /// Unfactored effects of one load case: sliding resistance (V tan of the base friction
        /// angle) and force, overturning moment about the toe, vertical force on the base, and
        /// the internal forces at the stations of the heel, stem and toe (station 0 at the
        /// root of each part).
        /// </summary>
        [Serializable]
        public class RW_Results
        {
            public string label;
            public int loadType;
            public double SL_Resist, SL_Force, OT_Moment, BR_Force;
            public double[] H_shear, H_moment, H_axial, S_shear, S_moment, S_axial, T_shear, T_moment, T_axial;

            public RW_Results(string label, int loadType, int stations)
            {
                this.label = label;
                this.loadType = loadType;
                H_shear = new double[stations]; H_moment = new double[stations]; H_axial = new double[stations];
                S_shear = new double[stations]; S_moment = new double[stations]; S_axial = new double[stations];
                T_shear = new double[stations]; T_moment = new double[stations]; T_axial = new double[stations];
            }
        }

        /// <summary>
        /// The concrete outline and the dimensions it is drawn from, so that a wall copied to
        /// another code keeps its shape.
        /// </summary>
        [Serializable]
        public class WallSection
        {
            public Polygon polygon = new Polygon();
            public double heightStem = 2, depthBackfill = 8, thicknessStem = 1, DeltaToe, DeltaHeel = 0.5,
                thicknessFoot = 1.5, lengthToe = 2, lengthHeel = 4, depthBurial = 1.5, slopeBackfill, lengthWall = 10;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public WallSection crossSection = new WallSection();
        public SoilBlock backFill = new SoilBlock(), frontFill = new SoilBlock();
        public bool FrontfillIncluded;
        public LateralEarthTheory lateralBackfillTheory, lateralFrontfillTheory;
        public List<AbstractForce> surchargeList = new List<AbstractForce>();

        public double wc = 0.15, fc = 4, Ec = 3834, fy = 60, Es = 29000;
        public double delta = 20, SlidingFrictionAngle = 30, AllowableBearing = 4, EquivFluid = 0.06;

        public ReinforcementLibrary ReinLibrary = new ReinforcementLibrary();
        public CustomReinforcement stemRein = Bar(5), stemSTRein = Bar(4), footTopRein = Bar(5), footBotRein = Bar(5), footSTRein = Bar(4);
        public double stemBarCover = 3, footTopBarCover = 3, footBotBarCover = 3;
        public double stemBarSpacing = 12, stemSTSpacing = 12, footTopBarSpacing = 12, footBotBarSpacing = 12, footSTSpacing = 12;

        public List<RW_Results> permanent = new List<RW_Results>(), transient = new List<RW_Results>();

        protected RetainingWall()
        {
            backFill.soilProps.unitWeight = frontFill.soilProps.unitWeight = 0.12;
            backFill.soilProps.phi = frontFill.soilProps.phi = 30.0.DEG_RAD();
            Geometry();
        }

        public double heightStem { get => crossSection.heightStem; set { crossSection.heightStem = value; Changed(); } }
        public double depthBackfill { get => crossSection.depthBackfill; set { crossSection.depthBackfill = value; Changed(); } }
        public double thicknessStem { get => crossSection.thicknessStem; set { crossSection.thicknessStem = value; Changed(); } }
        public double DeltaToe { get => crossSection.DeltaToe; set { crossSection.DeltaToe = value; Changed(); } }
        public double DeltaHeel { get => crossSection.DeltaHeel; set { crossSection.DeltaHeel = value; Changed(); } }
        public double thicknessFoot { get => crossSection.thicknessFoot; set { crossSection.thicknessFoot = value; Changed(); } }
        public double lengthToe { get => crossSection.lengthToe; set { crossSection.lengthToe = value; Changed(); } }
        public double lengthHeel { get => crossSection.lengthHeel; set { crossSection.lengthHeel = value; Changed(); } }
        public double depthBurial { get => crossSection.depthBurial; set { crossSection.depthBurial = value; Changed(); } }
        public double slopeBackfill { get => crossSection.slopeBackfill; set { crossSection.slopeBackfill = value; Changed(); } }
        public double lengthWall { get => crossSection.lengthWall; set { crossSection.lengthWall = value; Changed(); } }

        /// <summary>
        /// Footing, backfill against the stem, then the stem above the backfill.
        /// </summary>
        public double heightTotal => thicknessFoot + depthBackfill + heightStem;
        public double widthTotal => lengthToe + DeltaToe + thicknessStem + DeltaHeel + lengthHeel;

        static CustomReinforcement Bar(double size) => new CustomReinforcement
        {
            _BarSize = size,
            _Diameter = Rebar.Diameter(Specification.US, size),
            _BarArea = Rebar.Area(Specification.US, size),
            _Spacing = 12
        };

        void Changed([CallerMemberName] string name = "")
        {
            Geometry();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// x of the stem's back face at height y (it leans by DeltaHeel over the stem height).
        /// </summary>
        protected double BackFace(double y) => widthTotal - lengthHeel - DeltaHeel * (y - thicknessFoot) / (heightTotal - thicknessFoot);
        protected double FrontFace(double y) => lengthToe + DeltaToe * (y - thicknessFoot) / (heightTotal - thicknessFoot);

        static Polygon Outline(params double[] xy)
        {
            var polygon = new Polygon();
            for (int i = 0; i < xy.Length; i += 2)
            {
                int j = (i + 2) % xy.Length;
                polygon.edges.Add(new Line(new Point(xy[i], xy[i + 1]), new Point(xy[j], xy[j + 1])));
            }
            return polygon;
        }

        /// <summary>
        /// Redraws the concrete, backfill and front fill outlines from the dimensions. The
        /// concrete outline runs counter-clockwise from the toe: its edge 3 is the back face and
        /// edge 5 the front face of the stem.
        /// </summary>
        public void Geometry()
        {
            double W = widthTotal, H = heightTotal, tF = thicknessFoot, xb = W - lengthHeel;
            crossSection.polygon = Outline(0, 0, W, 0, W, tF, xb, tF, xb - DeltaHeel, H, lengthToe + DeltaToe, H, lengthToe, tF, 0, tF);
            double yb = tF + depthBackfill, xs = BackFace(yb);
            backFill.polygon = Outline(xb, tF, W, tF, W, yb + (W - xs) * System.Math.Tan(slopeBackfill.DEG_RAD()), xs, yb);
            frontFill.polygon = Outline(0, tF, lengthToe, tF, FrontFace(depthBurial), depthBurial, 0, depthBurial);
        }
    }
}
