/*
 * Event handlers and drawing routines for the culvert properties form. Combo box, spinner and
 * radio button handlers write the user's choice into m_oCulvertData, turn a caption blue when the
 * new choice differs from the stored one, and set which related controls are enabled or visible.
 * DrawSectionView and DrawPlanView then redraw schematic outlines of the culvert in two panels
 * from the current m_oCulvertData. Both scale the culvert's dimensions, with wall and slab
 * thicknesses converted from inches to feet, so the whole outline fits the panel.
 * frmCulvertProperties_Load builds the unit converter oUnits and then runs the form's setup
 * methods in a fixed order.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using Renledex;

using Renledex.DesignCodes;
#endregion

namespace SolmeVan
{
	public partial class frmCulvertProperties : System.Windows.Forms.Form
    {
        /// <summary>
        /// Maps the joint location combo onto m_oCulvertData.WallJointLocation, adjusts the
        /// controls that depend on it, and redraws the section view.
        /// </summary>
        private void cmbJointLocation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cmbWallJointBC.Enabled = true;
            if( cmbJointLocation.SelectedIndex == 0 )
            {
                m_oCulvertData.IncludeTopCornerBars = true;
                m_oCulvertData.IncludeBottomCornerBars = true;
            }
            // Refills the deflection combo with Restrained (index 0) and Free (index 1), selects
            // Free and disables it. Only the Other branch below enables it again, so every other
            // joint location leaves Free selected and locked.
            cmbWallJointDeflection.Items.Clear();
            cmbWallJointDeflection.Items.Add("Restrained");
            cmbWallJointDeflection.Items.Add("Free");
            lblWallJointDeflection.Enabled = false;
            cmbWallJointDeflection.Enabled = false;
            cmbWallJointDeflection.SelectedIndex = 1;

            // Index 0 means None, 1 Top, 2 Bottom and 4 TopAndBottom. Any other index, 3 included,
            // falls through to the last branch and means Other.
            if( cmbJointLocation.SelectedIndex == 0 )
            {
                // The stored value is compared before it is overwritten on the next line, so the
                // caption turns blue only when the choice really changes. Nothing here sets it
                // back to black.
                if( m_oCulvertData.WallJointLocation != WallJointLocations.None )
                    label8.ForeColor = Color.Blue;
                m_oCulvertData.WallJointLocation = WallJointLocations.None;
                m_oCulvertData.IncludeBottomCornerBars = true;
                m_oCulvertData.IncludeTopCornerBars = true;
                label35.Visible = false;
                txtJointLoc.Visible = false;
                // This is evaluated after the assignment above, so it is false in this branch and
                // true in every other branch.
                grpRemovableConcrete.Enabled = (m_oCulvertData.WallJointLocation!=WallJointLocations.None);
                groupBox5.Text = "Concrete";
                cmbWallJointBC.Enabled = false;
                lblWallJointBC.Enabled = false;
            }
            else if( cmbJointLocation.SelectedIndex == 1 )
            {
                if( m_oCulvertData.WallJointLocation != WallJointLocations.Top )
                    label8.ForeColor = Color.Blue;
                m_oCulvertData.WallJointLocation = WallJointLocations.Top;
                label35.Visible = false;
                txtJointLoc.Visible = false;
                grpRemovableConcrete.Enabled = (m_oCulvertData.WallJointLocation!=WallJointLocations.None);
                groupBox5.Text = "Concrete - Bottom";
                cmbWallJointBC.Enabled = true;
                lblWallJointBC.Enabled = true;
            }
            else if( cmbJointLocation.SelectedIndex == 2 )
            {
                if( m_oCulvertData.WallJointLocation != WallJointLocations.Bottom )
                    label8.ForeColor = Color.Blue;
                m_oCulvertData.WallJointLocation = WallJointLocations.Bottom;
                label35.Visible = false;
                txtJointLoc.Visible = false;
                grpRemovableConcrete.Enabled = (m_oCulvertData.WallJointLocation!=WallJointLocations.None);
                groupBox5.Text = "Concrete - Bottom";
                cmbWallJointBC.Enabled = true;
                lblWallJointBC.Enabled = true;
            }
            else if( cmbJointLocation.SelectedIndex == 4 )
            {
                if( m_oCulvertData.WallJointLocation != WallJointLocations.TopAndBottom )
                    label8.ForeColor = Color.Blue;
                m_oCulvertData.WallJointLocation = WallJointLocations.TopAndBottom;
                label35.Visible = false;
                txtJointLoc.Visible = false;
                grpRemovableConcrete.Enabled = (m_oCulvertData.WallJointLocation!=WallJointLocations.None);
                groupBox5.Text = "Concrete - Bottom";
                cmbWallJointBC.Enabled = true;
                lblWallJointBC.Enabled = true;
                // With joints at both top and bottom, index 1 of the boundary condition combo is
                // not allowed. The combo is forced back to index 0 and locked, and changing
                // SelectedIndex raises that combo's own SelectedIndexChanged event.
                if( cmbWallJointBC.SelectedIndex == 1 )
                {
                    cmbWallJointBC.Enabled = false;
                    cmbWallJointBC.SelectedIndex = 0;
                }
            }
            else
            {
                if( m_oCulvertData.WallJointLocation != WallJointLocations.Other )
                    label8.ForeColor = Color.Blue;
                m_oCulvertData.WallJointLocation = WallJointLocations.Other;
                label35.Visible = true;
                txtJointLoc.Visible = true;
                grpRemovableConcrete.Enabled = (m_oCulvertData.WallJointLocation!=WallJointLocations.None);
                groupBox5.Text = "Concrete - Bottom";
                cmbWallJointBC.Enabled = true;
                lblWallJointBC.Enabled = true;

                // Only a joint at an Other location lets the user choose the deflection, and only
                // in DesignMode. The selection shows the stored WallJointDeflection, with
                // Restrained at index 0 and Free at index 1.
                lblWallJointDeflection.Enabled = (m_oCulvertData.ProgramOperation==ProgramOperationTypes.DesignMode);
                cmbWallJointDeflection.Enabled = (m_oCulvertData.ProgramOperation==ProgramOperationTypes.DesignMode);
                cmbWallJointDeflection.SelectedIndex = (m_oCulvertData.WallJointDeflection==WallJointDeflectionss.Restrained) ?
                    0 : 1;
            }

            // Only the section view is redrawn, because the joint marks appear only there.
            DrawSectionView();
        }

        /// <summary>
        /// Updates the top slab caption and its thickness label. It does not write the choice into
        /// m_oCulvertData; it only compares against FixityCodeTopSlab, turning label28 blue when
        /// the choice differs and black when it matches.
        /// </summary>
        private void cmbTopSlab_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if( cmbTopSlab.SelectedIndex == 0 ) 
            {
                if( m_oCulvertData.FixityCodeTopSlab != FixityCodeTypes.Fixed )
                    label28.ForeColor = Color.Blue;
                else
                    label28.ForeColor = Color.Black;

                lblTopThickness.Text = "Thickness:";
            }
            else
            {
                if( m_oCulvertData.FixityCodeTopSlab != FixityCodeTypes.Variable )
                    label28.ForeColor = Color.Blue;
                else
                    label28.ForeColor = Color.Black;

                lblTopThickness.Text = "Min. Thickness:";

            }
        }

        private void cmbWallJoint_Enter(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Draws the culvert outline in pnlPlanView, with the culvert's width running across and
        /// its length running up. A cast-in-place culvert with skewed ends is drawn as a slanted
        /// quadrilateral; any other culvert is drawn as a rectangle. Each cell gets two vertical
        /// lines at its wall faces.
        /// </summary>
        private void DrawPlanView()
        {
            int i;
            Font font = new Font ("Arial",9);
            SolidBrush drawBrush = new SolidBrush(Color.Black);
            Pen pen1 = new Pen(Color.Blue);
            Pen pen2 = new Pen(Color.Blue);
            pen2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            string unit;

            Pen penBlack;
            Point pt1 = new Point();
            Point pt2 = new Point();
            float finterceptCL;
            float fslopeCL;
            float finterceptBL;
            float fslopeBL;

            // The drawing goes straight onto the panel through CreateGraphics and is not kept, so
            // it is lost when the panel repaints until this method runs again.
            Graphics g = pnlPlanView.CreateGraphics();
            g.Clear(Color.White);
            penBlack = new Pen(Color.Black);

            float exteriorWall_ft = 1.0f;
            float interiorWall_ft = 1.0f;
            // A zero wall thickness falls back to 1 ft, which keeps the walls visible and the
            // width above zero. Other values are taken as inches and divided by 12.
            if( Math.Abs(m_oCulvertData.ExteriorWallThickness) > 0.00001 )
                exteriorWall_ft = m_oCulvertData.ExteriorWallThickness/12.0f;
            if( Math.Abs(m_oCulvertData.InteriorWallThickness) > 0.00001 )
                interiorWall_ft = m_oCulvertData.InteriorWallThickness/12.0f;

            //--------------------  Draw Text  ----------------------
            SizeF sizeF= new SizeF();

            // The caption is swapped for VerticalBox culverts: this panel is labelled Section View
            // and the section panel is labelled Plan View.
            if( m_oCulvertData.CulvertDesignType != CulvertDesignTypes.VerticalBox )
            {
                sizeF = g.MeasureString("Plan View",font);
                g.DrawString("Plan View", font, drawBrush,
                    (pnlPlanView.Width - sizeF.Width)/2, pnlPlanView.Height-sizeF.Height-2);
            }
            else
            {
                sizeF = g.MeasureString("Section View", font);
                g.DrawString("Section View", font, drawBrush,
                    (pnlPlanView.Width - sizeF.Width)/2, pnlPlanView.Height-sizeF.Height-2);
            }
            
            //-------------------------------------------------------
            float lowerSpace = 1.5f*sizeF.Height+10.0f;
            float upperSpace = 10;
            float leftSpace = 10.0f;
            float rightSpace = 10.0f;


            // Overall width in feet across all cells and walls. Example: 2 boxes with a 10 ft
            // span, 12 in interior walls and 12 in exterior walls give 2*10 + 1*1 + 2*1 = 23 ft.
            float totalWidth = m_oCulvertData.NumberOfBoxes*m_oCulvertData.ClearSpan + (m_oCulvertData.NumberOfBoxes-1)*interiorWall_ft
                + 2*exteriorWall_ft;
            float totalLength = m_oCulvertData.Length;
            float skewFactorRight = 0.5f;
            // A right angle is 90 degrees. A skew below 90 extends the layout by half the width
            // over tan(angle). A skew above 90 uses the factor 0.5 + (boxes - 1) over tan(180 -
            // angle).
            float skewFactorLeft = 0.5f+(m_oCulvertData.NumberOfBoxes-1);
            // The length is enlarged only to size the scale so that skewed ends fit. Example:
            // width 23 ft and a right end at 60 degrees add 23*0.5/tan 60 = 6.64 ft.
            if( m_oCulvertData.CulvertType == CulvertTypes.CastInPlace
                && (m_oCulvertData.LeftEndSkewAngle != 90.0f || m_oCulvertData.RightEndSkewAngle != 90.0f) )
            {
                if( m_oCulvertData.RightEndSkewAngle > 90.0f )
                    totalLength += totalWidth*skewFactorLeft/
                        (float)Math.Tan(Math.PI - (Math.PI/180.0)*m_oCulvertData.RightEndSkewAngle);
                else if( m_oCulvertData.RightEndSkewAngle < 90.0 )
                    totalLength += totalWidth*skewFactorRight/
                        (float)Math.Tan(m_oCulvertData.RightEndSkewAngle*Math.PI/180.0);
                if( m_oCulvertData.LeftEndSkewAngle > 90.0f )
                    totalLength += totalWidth*skewFactorLeft/
                        (float)Math.Tan(Math.PI - (Math.PI/180.0)*m_oCulvertData.LeftEndSkewAngle);
                else if( m_oCulvertData.LeftEndSkewAngle < 90 )
                    totalLength += totalWidth*skewFactorRight/
                        (float)Math.Tan(m_oCulvertData.LeftEndSkewAngle*Math.PI/180.0);
            }


            // The smaller of the width-fit and length-fit scales is used so that both directions
            // fit. Example: a 250 px wide panel gives 230/23 = 10 px per ft, and 259 px of usable
            // height for 40 ft gives 6.475, so 6.475 is used.
            float fHeightScale = Math.Abs((pnlPlanView.Width - (rightSpace+leftSpace))/ totalWidth);
            float fLengthScale = Math.Abs((pnlPlanView.Height - (upperSpace+lowerSpace))/ totalLength);
            float fScale;
            if( fHeightScale < fLengthScale )
                fScale = fHeightScale;
            else
                fScale = fLengthScale;

            Point ptCenter = new Point();

            // Despite its name, ptCenter is the lower-left corner of the scaled drawing. X is the
            // left edge that centres the width, and Y is the bottom edge, because screen Y grows
            // downward.
            ptCenter.X = (int)(pnlPlanView.Width/2 - fScale*totalWidth/2.0f);
            ptCenter.Y = (int)(pnlPlanView.Height/2 + fScale*totalLength/2.0f);

            if( m_oCulvertData.CulvertType == CulvertTypes.CastInPlace
                && (m_oCulvertData.LeftEndSkewAngle != 90.0f || m_oCulvertData.RightEndSkewAngle != 90.0f) )
            {
                // Walks the outline counter-clockwise on screen: left edge up, top edge across,
                // right edge down, and the bottom edge back to the start.
                pt1.X = ptCenter.X;
                pt1.Y = ptCenter.Y;
                // A right end skew below 90 raises the starting point by width*cos(angle).
                if( m_oCulvertData.RightEndSkewAngle < 90.0f )
                    pt1.Y -= (int)(fScale*(totalWidth*
                        (float)Math.Cos(m_oCulvertData.RightEndSkewAngle*Math.PI/180.0)));
                // The starting Y is saved so the closing bottom edge returns exactly to it.
                int y = pt1.Y;
                pt2.X = pt1.X;
                pt2.Y = (int)(pt1.Y - fScale*(m_oCulvertData.Length));
                if( m_oCulvertData.RightEndSkewAngle > 90.0f )
                    pt2.Y -= (int)(fScale*(totalWidth*skewFactorLeft/
                        (float)Math.Tan(Math.PI - (Math.PI/180.0)*m_oCulvertData.RightEndSkewAngle)));
                else if( m_oCulvertData.RightEndSkewAngle < 90.0f )
                    pt2.Y += (int)(fScale*(totalWidth*skewFactorRight/
                        (float)Math.Tan(m_oCulvertData.RightEndSkewAngle*Math.PI/180.0)));
                if( m_oCulvertData.LeftEndSkewAngle > 90.0f )
                    pt2.Y += (int)(fScale*(totalWidth*skewFactorLeft/
                        (float)Math.Tan(Math.PI - (Math.PI/180.0)*m_oCulvertData.LeftEndSkewAngle)));
                else if( m_oCulvertData.LeftEndSkewAngle < 90 )
                    pt2.Y -= (int)(fScale*(totalWidth*skewFactorRight/
                        (float)Math.Tan(m_oCulvertData.LeftEndSkewAngle*Math.PI/180.0)));
                g.DrawLine(pen1, pt1, pt2);


                pt1.X = pt2.X;
                pt1.Y = pt2.Y;

                pt2.X = (int)(pt2.X+fScale*totalWidth);
                pt2.Y = pt1.Y;
                // The top edge slants by width/tan(180 - angle) for a left skew above 90, or by
                // width*tan(90 - angle), which equals width/tan(angle), for a skew below 90.
                if( m_oCulvertData.LeftEndSkewAngle > 90.0f )
                    pt2.Y -= (int)(fScale*(totalWidth/(float)Math.Tan(Math.PI-(m_oCulvertData.LeftEndSkewAngle*Math.PI/180.0))));
                else if( m_oCulvertData.LeftEndSkewAngle < 90.0f )
                    pt2.Y += (int)(fScale*(totalWidth*(float)Math.Tan(Math.PI/2.0 - (m_oCulvertData.LeftEndSkewAngle*Math.PI/180.0))));
                g.DrawLine(pen1, pt1, pt2);


                // A rise under 2 px is treated as flat, so integer rounding does not produce a
                // small false slope. The line through pt1 is then kept as y = slope*x + intercept
                // and used later to clip the cell lines.
                if( Math.Abs(pt2.Y-pt1.Y) < 2 )
                    fslopeCL = 0;
                else
                    fslopeCL = (float)(pt2.Y-pt1.Y)/(float)(pt2.X-pt1.X);
                finterceptCL = pt1.Y-fslopeCL*(pt1.X);

                pt1.X = pt2.X;
                pt1.Y = pt2.Y;


                pt2.X = pt1.X;
                pt2.Y = (int)(pt1.Y + fScale*(m_oCulvertData.Length));
                if( m_oCulvertData.RightEndSkewAngle > 90.0f )
                    pt2.Y -= (int)(fScale*(totalWidth*skewFactorLeft/
                        (float)Math.Tan(Math.PI - (Math.PI/180.0)*m_oCulvertData.RightEndSkewAngle)));
                else if( m_oCulvertData.RightEndSkewAngle < 90.0f )
                    pt2.Y += (int)(fScale*(totalWidth*skewFactorRight/
                        (float)Math.Tan(Math.PI/180.0*m_oCulvertData.RightEndSkewAngle)));
                if( m_oCulvertData.LeftEndSkewAngle > 90.0f )
                    pt2.Y += (int)(fScale*(totalWidth*skewFactorLeft/
                        (float)Math.Tan(Math.PI - (Math.PI/180.0)*m_oCulvertData.LeftEndSkewAngle)));
                else if( m_oCulvertData.LeftEndSkewAngle < 90 )
                    pt2.Y -= (int)(fScale*(totalWidth*skewFactorRight/
                        (float)Math.Tan((Math.PI/180.0)*m_oCulvertData.LeftEndSkewAngle)));
                g.DrawLine(pen1, pt1, pt2);


                pt1.X = pt2.X;
                pt1.Y = pt2.Y;

                pt2.X = ptCenter.X;
                pt2.Y = y;
                g.DrawLine(pen1, pt1, pt2);

                // The same flat-line rule gives the line of the bottom edge, running from the
                // lower-right corner back to the start.
                if( Math.Abs(pt2.Y-pt1.Y) < 2 )
                    fslopeBL = 0;
                else
                    fslopeBL = (float)(pt2.Y-pt1.Y)/(float)(pt2.X-pt1.X);
                finterceptBL = pt1.Y-fslopeBL*(pt1.X);


                // Each cell's two dashed lines sit at its inner wall faces and run between the
                // bottom and top edge lines at that X. Example: with 1 ft walls and a 10 ft span,
                // box 0 has faces at 1 and 11 ft, and box 1 at 12 and 22 ft.
                for(i = 0; i<m_oCulvertData.NumberOfBoxes; i++)
                {
                    pt1.X = (int)(ptCenter.X + fScale*(exteriorWall_ft + i*m_oCulvertData.ClearSpan + i*interiorWall_ft));
                    pt1.Y = (int)(fslopeBL*pt1.X + finterceptBL);

                    pt2.X = pt1.X;
                    pt2.Y = (int)(fslopeCL*pt2.X + finterceptCL);

                    g.DrawLine(pen2, pt1, pt2);

                    pt1.X = (int)(pt1.X + fScale*m_oCulvertData.ClearSpan);
                    pt1.Y = (int)(fslopeBL*pt1.X + finterceptBL);

                    pt2.X = pt1.X;
                    pt2.Y = (int)(fslopeCL*pt2.X + finterceptCL);

                    g.DrawLine(pen2, pt1, pt2);
                }
            }
            else
            {
                // Square ends, or a culvert that is not cast in place, give a plain rectangle with
                // width and length scaled.
                Rectangle rect = new Rectangle();

                rect.X = ptCenter.X;
                rect.Y = (int)(ptCenter.Y - fScale*(m_oCulvertData.Length));
                rect.Width = (int)(fScale*(totalWidth));
                rect.Height = (int)(fScale*(m_oCulvertData.Length));
                g.DrawRectangle(pen1, rect);

                for(i = 0; i<m_oCulvertData.NumberOfBoxes; i++)
                {
                    pt1.X = (int)(ptCenter.X + fScale*(exteriorWall_ft + i*m_oCulvertData.ClearSpan + i*interiorWall_ft));
                    pt1.Y = ptCenter.Y;
                    pt2.X = pt1.X;
                    pt2.Y = (int)(pt1.Y - fScale*m_oCulvertData.Length);
                    // Inverted_Three_Sided cells use the solid pen; all other types use the dashed
                    // pen.
                    if( m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided )
                        g.DrawLine(pen2, pt1, pt2);
                    else
                        g.DrawLine(pen1, pt1, pt2);

                    pt1.X = (int)(pt1.X + fScale*m_oCulvertData.ClearSpan);
                    pt2.X = pt1.X;
                    if( m_oCulvertData.CulvertDesignType != CulvertDesignTypes.Inverted_Three_Sided )
                        g.DrawLine(pen2, pt1, pt2);
                    else
                        g.DrawLine(pen1, pt1, pt2);
                }
            }
        }
        /// <summary>
        /// Draws the cross section in pnlSectionView. A full bottom slab gives an outer rectangle
        /// with one haunched opening per cell plus optional wall joint marks. Any other support
        /// gives one open-bottom outline with the cells cut up from the base. For
        /// Inverted_Three_Sided that outline is mirrored vertically.
        /// </summary>
        private void DrawSectionView()
        {
            int i;
            int k = 0;
            Font font = new Font ("Arial",9);
            SolidBrush drawBrush = new SolidBrush(Color.Black);
            Pen pen1 = new Pen(Color.Blue);
            Pen penBlack = new Pen(Color.Black);
            string unit;

            Graphics g = pnlSectionView.CreateGraphics();
            g.Clear(Color.White);

            float bottomThickness_ft = 1.0f;
            float topThickness_ft = 1.0f;
            float exteriorWall_ft = 1.0f;
            float interiorWall_ft = 1.0f;
            if( Math.Abs(m_oCulvertData.BottomSlabThickness) > 0.00001 )
                bottomThickness_ft = m_oCulvertData.BottomSlabThickness/12.0f;
            if( Math.Abs(m_oCulvertData.TopSlabThickness) > 0.00001 )
                topThickness_ft = m_oCulvertData.TopSlabThickness/12.0f;
            if( Math.Abs(m_oCulvertData.ExteriorWallThickness) > 0.00001 )
                exteriorWall_ft = m_oCulvertData.ExteriorWallThickness/12.0f;
            if( Math.Abs(m_oCulvertData.InteriorWallThickness) > 0.00001 )
                interiorWall_ft = m_oCulvertData.InteriorWallThickness/12.0f;

            // Without a full bottom slab, the bottom slab thickness counts as zero in the total
            // height and in the opening positions.
            if( m_oCulvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab )
                bottomThickness_ft = 0.0f;

            //--------------------  Draw Text  ----------------------
            SizeF sizeF= new SizeF();
            if( m_oCulvertData.CulvertDesignType != CulvertDesignTypes.VerticalBox )
            {
                sizeF = g.MeasureString("Section View",font);
                g.DrawString("Section View", font, drawBrush,
                    (pnlSectionView.Width - sizeF.Width)/2, pnlSectionView.Height-sizeF.Height-2);
            }
            else
            {
                sizeF = g.MeasureString("Plan View", font);
                g.DrawString("Plan View", font, drawBrush,
                    (pnlSectionView.Width - sizeF.Width)/2, pnlSectionView.Height-sizeF.Height-2);
            }
            
            //-------------------------------------------------------
            float lowerSpace = 1.5f*sizeF.Height+10.0f;
            float upperSpace = 10;
            float leftSpace = 10.0f;
            float rightSpace = 10.0f;

            float TotalWidth = m_oCulvertData.NumberOfBoxes*m_oCulvertData.ClearSpan + (m_oCulvertData.NumberOfBoxes-1)*interiorWall_ft
                + 2*exteriorWall_ft;
            // Example: a 6 ft clear height with 12 in top and bottom slabs gives 8 ft.
            float TotalHeight = m_oCulvertData.ClearHeight + bottomThickness_ft + topThickness_ft;

            float fHeightScale = Math.Abs((pnlSectionView.Width - (rightSpace+leftSpace))/ TotalWidth);
            float fLengthScale = Math.Abs((pnlSectionView.Height - (upperSpace+lowerSpace))/ TotalHeight);
            float fScale;
            if( fHeightScale < fLengthScale )
                fScale = fHeightScale;
            else
                fScale = fLengthScale;

            Point ptCenter = new Point();

            ptCenter.X = (int)(pnlSectionView.Width/2 - fScale*TotalWidth/2.0f);
            ptCenter.Y = (int)(pnlSectionView.Height/2 + fScale*TotalHeight/2.0f);
            Point pt = new Point();

            if( m_oCulvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab )
            {
                Rectangle rect = new Rectangle();

                rect.X = ptCenter.X;
                rect.Y = (int)(ptCenter.Y - fScale*(TotalHeight));
                rect.Width = (int)(fScale*(TotalWidth));
                rect.Height = (int)(fScale*(TotalHeight));
                g.DrawRectangle(pen1, rect);

                // Nine points per cell: the left wall face, the top haunch, the soffit, the right
                // haunch, the right wall face, the bottom haunch, the midspan floor point and the
                // left bottom haunch. DrawPolygon closes the last point back to the first.
                Point [] pts2 = new Point[9];

                for(i = 0; i<m_oCulvertData.NumberOfBoxes; i++)
                {
                    pt.X = (int)(ptCenter.X + fScale*(exteriorWall_ft + i*m_oCulvertData.ClearSpan + i*interiorWall_ft));
                    // The opening starts on the left wall face, above the bottom slab, the bottom
                    // haunch height and the added floor thickness, each converted from inches to
                    // feet.
                    pt.Y = (int)(ptCenter.Y - fScale*(bottomThickness_ft+m_oCulvertData.BottomHaunchY/12.0f+m_oCulvertData.AddedThicknessForBottomSlab/12.0f));
                    pts2[0] = pt;

                    pt.Y = (int)(pt.Y - fScale*(m_oCulvertData.ClearHeight - m_oCulvertData.TopHaunchY/12.0f
                        - m_oCulvertData.BottomHaunchY/12.0f - m_oCulvertData.AddedThicknessForBottomSlab/12.0f));
                    pts2[1] = pt;

                    pt.X = (int)(pt.X + fScale*(m_oCulvertData.TopHaunchX/12.0f));
                    pt.Y = (int)(pt.Y - fScale*(m_oCulvertData.TopHaunchY/12.0f));
                    pts2[2] = pt;

                    // For the last cell the right end of the soffit is taken from the total width
                    // minus the exterior wall. This is the same position the span formula gives
                    // for the other cells.
                    if( i != m_oCulvertData.NumberOfBoxes-1 )
                        pt.X = (int)(pt.X + fScale*(m_oCulvertData.ClearSpan-2*m_oCulvertData.TopHaunchX/12.0f));
                    else
                        pt.X = (int)(ptCenter.X + fScale*(TotalWidth - exteriorWall_ft - m_oCulvertData.TopHaunchX/12.0f));
                    pts2[3] = pt;

                    pt.X = (int)(pt.X + fScale*(m_oCulvertData.TopHaunchX/12.0f));
                    pt.Y = (int)(pt.Y + fScale*(m_oCulvertData.TopHaunchY/12.0f));
                    pts2[4] = pt;

                    pt.Y = (int)(pt.Y + fScale*(m_oCulvertData.ClearHeight - m_oCulvertData.BottomHaunchY/12.0f
                        - m_oCulvertData.TopHaunchY/12.0f - m_oCulvertData.AddedThicknessForBottomSlab/12.0f));
                    pts2[5] = pt;

                    pt.X = (int)(pt.X - fScale*(m_oCulvertData.BottomHaunchX/12.0f));
                    pt.Y = (int)(pt.Y + fScale*(m_oCulvertData.BottomHaunchY/12.0f));
                    pts2[6] = pt;

                    // The floor drops from the haunch ends, which are raised by
                    // AddedThicknessForBottomSlab, to the top of the bottom slab at midspan, and
                    // then rises again. Example: a 10 ft span puts the low point 5 ft from the
                    // right face.
                    pt.X = (int)(pt.X - fScale*(m_oCulvertData.ClearSpan/2.0f - m_oCulvertData.BottomHaunchX/12.0f));
                    pt.Y = (int)(pt.Y + fScale*(m_oCulvertData.AddedThicknessForBottomSlab/12.0f));
                    pts2[7] = pt;
                    
                    pt.X = (int)(pt.X - fScale*(m_oCulvertData.ClearSpan/2.0f - m_oCulvertData.BottomHaunchX/12.0f));
                    pt.Y = (int)(pt.Y - fScale*(m_oCulvertData.AddedThicknessForBottomSlab/12.0f));
                    pts2[8] = pt;
                    

                    g.DrawPolygon(pen1, pts2);
                }

                // Draws a short horizontal mark across every wall at the joint height. The marks
                // are drawn once, or twice for TopAndBottom.
                if( m_oCulvertData.WallJointLocation != WallJointLocations.None )
                {
                    Point [] pts3 = new Point[3];

                    int yTop = (int)(ptCenter.Y - fScale*(bottomThickness_ft+m_oCulvertData.BottomHaunchY/12.0f));
                    // yTop lies just above the bottom haunch. yBottom is measured from pt, the
                    // last point left by the cell loop, and lies lower than the clear height by
                    // the top haunch depth. On screen, yBottom is therefore the higher of the two.
                    int yBottom = (int)(pt.Y - fScale*(m_oCulvertData.ClearHeight - m_oCulvertData.TopHaunchY/12.0f));

                    // For Other, the mark sits at the midpoint between the two, raised by
                    // WallJointLocationValue inches. Example: 24 at 10 px per ft moves it 20 px
                    // up.
                    int yVal = (int)(((double)(yTop + yBottom))/2.0) - (int)(fScale*(m_oCulvertData.WallJointLocationValue/12.0));
                    
                    // Top and TopAndBottom start at the upper position yBottom; Bottom uses the
                    // lower position yTop.
                    if( m_oCulvertData.WallJointLocation == WallJointLocations.Top 
                        || m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom )
                        yVal = yBottom;
                    else if( m_oCulvertData.WallJointLocation == WallJointLocations.Bottom )
                        yVal = yTop;

                    while(true)
                    {
                        Point pt3 = new Point();

                        // Right exterior wall: the mark runs from its inner face across its
                        // thickness.
                        pt3.X = (int)(ptCenter.X + fScale*(exteriorWall_ft + m_oCulvertData.NumberOfBoxes*m_oCulvertData.ClearSpan 
                            + (m_oCulvertData.NumberOfBoxes-1)*interiorWall_ft));
                        pt3.Y = yVal;
                        pts3[0] = pt3;
                        Point pt4 = new Point();

                        pt4.X = (int)(pt3.X + fScale*(exteriorWall_ft));
                        pt4.Y = yVal;
                        pts3[1] = pt4;
                        // A three-point polygon whose first and last points coincide draws as a
                        // single line across the wall.
                        pts3[2] = pt3;

                        g.DrawPolygon(pen1, pts3);

                        for(i = 1; i<m_oCulvertData.NumberOfBoxes; i++)
                        {
                            Point[] pts4 = new Point[3];
                            Point pt1 = new Point();
                            // Interior wall i begins after i spans and i-1 interior walls.
                            // Example: with 1 ft walls and a 10 ft span, wall 1 runs from 11 to 12
                            // ft.
                            pt1.X = (int)(ptCenter.X + fScale*(exteriorWall_ft + i*m_oCulvertData.ClearSpan + (i-1)*interiorWall_ft));
                            pt1.Y = yVal;
                            pts4[0] = pt1;

                            Point pt2 = new Point();

                            pt2.X = (int)(pt1.X + fScale*(interiorWall_ft));
                            pt2.Y = yVal;
                            pts4[1] = pt2;
                            pts4[2] = pt1;

                            g.DrawPolygon(pen1, pts4);
                        }

                        Point[] pts5 = new Point[3];
                        Point pt5 = new Point();

                        // Left exterior wall: the mark runs from its inner face back to the outer
                        // edge.
                        pt5.X = (int)(ptCenter.X + fScale*(exteriorWall_ft));
                        pt5.Y = yVal;
                        pts5[0] = pt5;

                        Point pt6 = new Point();
                        pt6.X = (int)(pt5.X - fScale*(exteriorWall_ft));
                        pt6.Y = yVal;
                        pts5[1] = pt6;
                        pts5[2] = pt5;

                        g.DrawPolygon(pen1, pts5);


                        // TopAndBottom repeats the pass once at yTop. Every other location leaves
                        // after the first pass.
                        if( m_oCulvertData.WallJointLocation == WallJointLocations.TopAndBottom && yVal == yBottom )
                        {
                            yVal = yTop;
                            continue;
                        }
                        break;
                    }
                }
            }
            else
            {
                // The outline has 4 outer corners plus 6 points per cell, which fills the array
                // exactly.
                Point [] pts = new Point[4 + 6*m_oCulvertData.NumberOfBoxes];

                pt.X = ptCenter.X;
                pt.Y = ptCenter.Y;
                pts[0] = pt;

                pt.X = pt.X;
                pt.Y = (int)(ptCenter.Y - fScale*(TotalHeight));
                pts[1] = pt;

                pt.X = (int)(ptCenter.X + fScale*(TotalWidth));
                pt.Y = (int)(ptCenter.Y - fScale*(TotalHeight));
                pts[2] = pt;

                pt.X = (int)(ptCenter.X + fScale*(TotalWidth));
                pt.Y = ptCenter.Y;
                pts[3] = pt;
                k = 4;

                // Cells are added from right to left. Each one runs from the base up its right
                // face, through the top haunches and the soffit, and back down its left face, so
                // the points form one continuous polygon.
                for(i=m_oCulvertData.NumberOfBoxes-1; i>=0; i--)
                {
                    pt.X = (int)(ptCenter.X + fScale*(exteriorWall_ft + (i+1)*m_oCulvertData.ClearSpan + i*interiorWall_ft));
                    pt.Y = ptCenter.Y;
                    pts[k] = pt;
                    k++;

                    pt.X = (int)(ptCenter.X + fScale*(exteriorWall_ft + (i+1)*m_oCulvertData.ClearSpan + i*interiorWall_ft));
                    pt.Y = (int)(ptCenter.Y - fScale*(m_oCulvertData.ClearHeight- m_oCulvertData.TopHaunchY/12.0));
                    pts[k] = pt;
                    k++;

                    pt.X = (int)(ptCenter.X + fScale*(exteriorWall_ft-m_oCulvertData.TopHaunchX/12.0 + (i+1)*m_oCulvertData.ClearSpan + i*interiorWall_ft));
                    pt.Y = (int)(ptCenter.Y - fScale*(m_oCulvertData.ClearHeight));
                    pts[k] = pt;
                    k++;

                    pt.X = (int)(ptCenter.X + fScale*(exteriorWall_ft + m_oCulvertData.TopHaunchX/12.0 + i*m_oCulvertData.ClearSpan + i*interiorWall_ft));
                    pt.Y = (int)(ptCenter.Y - fScale*(m_oCulvertData.ClearHeight));
                    pts[k] = pt;
                    k++;

                    pt.X = (int)(ptCenter.X + fScale*(exteriorWall_ft + i*m_oCulvertData.ClearSpan + i*interiorWall_ft));
                    pt.Y = (int)(ptCenter.Y - fScale*(m_oCulvertData.ClearHeight- m_oCulvertData.TopHaunchY/12.0));
                    pts[k] = pt;
                    k++;

                    pt.X = (int)(ptCenter.X + fScale*(exteriorWall_ft + i*m_oCulvertData.ClearSpan + i*interiorWall_ft));
                    pt.Y = ptCenter.Y;
                    pts[k] = pt;
                    k++;
                }

                // Mirrors every point within the outline's own vertical extent using y' = minY +
                // (maxY - y). Example: with minY 20 and maxY 200, a point at 50 moves to 170.
                if( m_oCulvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided )
                {
                    double dMaxY = Double.NegativeInfinity;
                    double dMinY = Double.PositiveInfinity;

                    foreach( Point pRefPoint in pts )
                    {
                        if( pRefPoint.Y < dMinY )
                            dMinY = pRefPoint.Y;

                        if( pRefPoint.Y > dMaxY )
                            dMaxY = pRefPoint.Y;

                    }
                    int nCount = pts.Count();
                    Point[] InvertedThreeSidedPoints = new Point[nCount];

                    for( int nRefIndex = 0; nRefIndex < nCount; ++nRefIndex )
                    {
                        double dDiff = dMaxY - pts[nRefIndex].Y;
                        InvertedThreeSidedPoints[nRefIndex] = new Point() { X = pts[nRefIndex].X , Y = (int)(dMinY + dDiff) };
                    }

                    pts = InvertedThreeSidedPoints;
                }
                g.DrawPolygon(pen1, pts);
            }
        }
        /// <summary>
        /// Redraws both panels: the section view first, then the plan view.
        /// </summary>
        private void DrawViews()
        {
            DrawSectionView();
            DrawPlanView();
        }

        /// <summary>
        /// Stores the new box count, marking the spinner blue if it changed, then updates the
        /// controls that depend on the cell count before redrawing both views.
        /// </summary>
        private void numNoOfBoxes_ValueChanged(object sender, System.EventArgs e)
        {
            if( (int)numNoOfBoxes.Value != m_oCulvertData.NumberOfBoxes )
                numNoOfBoxes.ForeColor = Color.Blue;
            m_oCulvertData.NumberOfBoxes = (int)numNoOfBoxes.Value;
            SetVisibilityForNumberOfCells();
            DrawViews();
        }

        /// <summary>
        /// CheckedChanged also fires when a radio button is cleared, so the work happens only for
        /// the button that became checked.
        /// </summary>
        private void optAgressiveExposure_CheckedChanged(object sender, System.EventArgs e)
        {
            if( optAggressiveExposure.Checked )
            {
                m_oCulvertData.m_eExposureTypeCHBDC = CHBDC_CSA_S6_06.ExposureTypes.Aggressive;
                txtUserDefinedExposure.Enabled = false;
                // The Table_8_6 value for Aggressive exposure is multiplied by 0.03937 and then
                // shown through oUnits.dInMm, which requires oUnits to exist already.
                double temp = CHBDC_CSA_S6_06.Table_8_6(CHBDC_CSA_S6_06.ExposureTypes.Aggressive)*0.03937;
                txtUserDefinedExposure.Text = oUnits.dInMm(temp, 4, 2);
            }
        }

        private void optB1InstallHorz_CheckedChanged(object sender, System.EventArgs e)
        {
            if( optB1InstallHorz.Checked )
            {
                m_oCulvertData.InstallTypeHorz = CHBDC_CSA_S6_06.InstallationTypesBoxSection.B1;
                txtUserDefinedHorzMin.Enabled = false;
                txtUserDefinedHorzMax.Enabled = false;

                double f1, f2, f3;
                // Table_7_13 returns three values. The horizontal settings display the second as
                // the minimum and the third as the maximum, each with two decimals.
                CHBDC_CSA_S6_06.Table_7_13(CHBDC_CSA_S6_06.InstallationTypesBoxSection.B1, out f1 , out f2, out f3);
                txtUserDefinedHorzMin.Text = f2.ToString("f2");
                txtUserDefinedHorzMax.Text = f3.ToString("f2");
            }
        }

        private void optB1InstallVert_CheckedChanged(object sender, System.EventArgs e)
        {
            if( optB1InstallVert.Checked )
            {
                m_oCulvertData.InstallTypeVert = CHBDC_CSA_S6_06.InstallationTypesBoxSection.B1;
                txtUserDefinedVert.Enabled = false;
                double f1, f2, f3;
                
                CHBDC_CSA_S6_06.Table_7_13(CHBDC_CSA_S6_06.InstallationTypesBoxSection.B1, out f1 , out f2, out f3);
                // The vertical setting displays the first Table_7_13 value.
                txtUserDefinedVert.Text = f1.ToString("f2");
            }
        }

        /// <summary>
        /// The same as the B1 horizontal handler, but for installation type B2.
        /// </summary>
        private void optB2InstallHorz_CheckedChanged(object sender, System.EventArgs e)
        {
            if( optB2InstallHorz.Checked )
            {
                m_oCulvertData.InstallTypeHorz = CHBDC_CSA_S6_06.InstallationTypesBoxSection.B2;
                txtUserDefinedHorzMin.Enabled = false;
                txtUserDefinedHorzMax.Enabled = false;
                
                double f1, f2, f3;
                CHBDC_CSA_S6_06.Table_7_13(CHBDC_CSA_S6_06.InstallationTypesBoxSection.B2, out f1 , out f2, out f3);
                txtUserDefinedHorzMin.Text = f2.ToString("f2");
                txtUserDefinedHorzMax.Text = f3.ToString("f2");
            }
        }

        private void frmCulvertProperties_Load(object sender, System.EventArgs e)
        {
            // The converter is built from whether the culvert uses US units. It is created before
            // any setup call because this file's exposure handler formats text through oUnits.
            oUnits = new Renledex.Converter(m_oCulvertData.Units==UnitTypes.US);

            // Runs the setup methods in order: the combo boxes and wall joint settings first, then
            // visibility, dimensions, text, materials, the CHBDC settings, and finally the
            // mode-dependent visibility.
            SetDesignTypeComboBoxes(true);
            SetSupportTypeComboBox(true);
            SetWallJointProperties(true);
            SetWallSlabProperties();
            SetVisibilityForPrecast();
            SetVisibilityForDesignType();
            SetVisibilityForNumberOfCells();
            SetVisibilityForSpecification();
            SetPhysicalDimensions();
            SetFillDepths();
            SetText();
            SetMaterialProperties();
            SetStuffForCHBDC();
            SetVisibilityForMode();

        }


    }
}
