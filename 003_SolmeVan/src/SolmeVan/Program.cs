/*
 * Starts the desktop application. Main joins the command-line arguments back into one file path,
 * sets up exception handling and checks the license, then hands control to StartProgram.
 * StartProgram sets up the startup screen. The screen opens the given file at once or lets the
 * user pick one, previews files with DrawCrossSection and lists sample projects loaded by
 * GetDefaultProblems. If a project is opened, the main form is shown and Main runs a message loop
 * with no main form; otherwise the application exits. Main and ApplicationExit both close the
 * license object's network semaphore and set it to null, so whichever runs second skips it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Collections.ObjectModel;

namespace SolmeVan
{
  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    public static frmMain APPfrm;
    /// <summary>
    /// License object shared by Main and ApplicationExit. Its DRMNetworkSemaphore must be closed on
    /// each way out of the program, and each place that closes it checks for null first.
    /// </summary>
    private static CDRMSoftwareKey drm;

    [STAThread]
    public static void Main(string[] args)
    {
      Application.EnableVisualStyles();

      string szFilename = "";
      List<string> lOpenFile;

      // Windows splits an unquoted path at spaces. This rejoins every argument with single spaces,
      // so ["My", "Project.etc"] becomes "My Project.etc".
      if (args.Length > 0)
      {
        int i = 0;
        // The loop stops before the last argument, which is then appended after the loop so no
        // space trails the name.
        for (i = 0; i < args.Length - 1; i++)
        {
          szFilename = szFilename + Convert.ToString(args[i]) + " ";
        }
        szFilename += Convert.ToString(args[i]);
      }

      Application.EnableVisualStyles();
      // Windows Forms throws if this is called after the first window has been created, so it
      // stays ahead of any form.
      Application.SetCompatibleTextRenderingDefault(false);

      //' Set the thread exception handler to process exceptions.
      Application.ThreadException += Application_ThreadException;
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
      // CatchException sends exceptions from the UI thread to Application_ThreadException instead
      // of ending the process. Like the call above, it must come before any control is created.
      Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

      drm = new CDRMSoftwareKey();
      // The license is checked before its CompanyName, LicenseID and DemoMode are read and copied
      // into the settings on the next lines.
      drm.VerifyLicense();
            
            SolmeVan.Properties.Settings.Default.CompanyName = drm.CompanyName;
            SolmeVan.Properties.Settings.Default.LicenseID = drm.LicenseID;
            SolmeVan.Properties.Settings.Default.DemoMode = drm.DemoMode;

            lOpenFile = new List<string>();

      // With no arguments the list stays empty, and StartProgram then shows the startup dialog
      // instead of opening a file directly.
      if (args.Count() > 0)
        lOpenFile.Add(szFilename);

            // False means no project was opened from the startup screen, so the semaphore is
            // released here because Application.Run is never reached.
            if (StartProgram(lOpenFile) == false)
            {
                if (drm != null && drm.DRMNetworkSemaphore != null)
                {
                    drm.DRMNetworkSemaphore.Close();
                    drm.DRMNetworkSemaphore = null;
                }
                Application.Exit();
            }
            else
            {
      // With no form passed in, this loop does not end when the main window closes. It returns
      // only after Application.Exit is called, for example by ApplicationExit, and the code after
      // it then releases the semaphore if ApplicationExit has not already done so.
      Application.Run();
      if (drm.DRMNetworkSemaphore != null)
      {
        drm.DRMNetworkSemaphore.Close();
        drm.DRMNetworkSemaphore = null;
      }
            }
    }

        /// <summary>
        /// Shows or drives the startup screen and returns true only when it reports a file as
        /// opened. Screen preferences are saved whatever happens, and the MRU list is read before
        /// the screen is shown and written after it closes, so files opened there are kept.
        /// </summary>
        public static bool StartProgram(List<string> openfile)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // ProductVersion comes from the executable's version resource and is shown on the
            // startup screen with a "v" in front.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
            var apVersion = fvi.ProductVersion;

            string defaultPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                "Renledex Software\\Renledex Culvert\\StartUp Files");

            // Fallback folder chain: the startup-files folder, then its parent program folder,
            // then the user's Documents folder. It is used only when the saved StartUpDefaultPath
            // no longer exists.
            if (!Directory.Exists(defaultPath))
            {
                defaultPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "Renledex Software\\Renledex Culvert");

                if (!Directory.Exists(defaultPath))
                    defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            if(!Directory.Exists(Properties.Settings.Default.StartUpDefaultPath))
                       Properties.Settings.Default.StartUpDefaultPath =defaultPath;

            MRUList mruList = new MRUList();
            mruList.ReadMRUListFromFile();

            // Sample projects built into the executable. The screen receives them as a separate,
            // read-only group of problems.
            ObservableCollection<object> uneditableProblems = GetDefaultProblems();

            Renledex.Interface.winStartUpScreen startUpScreen = new Renledex.Interface.winStartUpScreen()
            {
                PreviewTemplate = new System.Windows.DataTemplate(typeof(CulvertProject)) { VisualTree = new System.Windows.FrameworkElementFactory(typeof(tmpStartUpPreview)) },
                DisablePreviewPane = false,
                LeftColumnWidth = 305
            };
            
            // The screen calls DrawCrossSection to draw a preview of a project and
            // CulvertProject.ReadFromFile to load a file it selects.
            startUpScreen.SetEvents(DrawCrossSection, CulvertProject.ReadFromFile);
            // The wildcard pattern matches extensions that begin with ".etc".
            startUpScreen.SetProgramInformation(new List<string> { ".etc*" }, "Renledex Culvert", "v" + apVersion, "");
            startUpScreen.SetColors(
                System.Windows.Media.Brushes.White,
                new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 151, 167)), //Teal
                new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(128,222, 234)), //Cyan 200
                new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(38,198,218)),   //Cyan 400
                new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(178,235,242)),  //Cyan 100
                new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(224,247,250))); //Cyan 50
            startUpScreen.SetParameters(Properties.Settings.Default.StartUpDefaultPath,
                Properties.Settings.Default.StartUpDisplayMode,
                true, 
                mruList.MRUFiles, 
                Properties.Settings.Default.StartUpShowDefaultProblems, 
                uneditableProblems
                );
            
            // A command-line file skips the dialog, and the screen opens that file directly.
            if (openfile != null && openfile.Count > 0)
            {
                startUpScreen.OpenFile(openfile[0]);
            }
            else
            {
                startUpScreen.ShowDialog();
            }

            mruList.WriteMRUListToFile();

            // Copies the screen's final path, display mode and preview choices back into the
            // settings and saves them, including when the user cancelled.
            Properties.Settings.Default.StartUpDefaultPath = startUpScreen.StartUpFilePath;
            Properties.Settings.Default.StartUpDisplayMode = startUpScreen.DisplayStyle;
            Properties.Settings.Default.StartUpShowPreview = startUpScreen.ShowFilePreview;
            Properties.Settings.Default.StartUpShowDefaultProblems = startUpScreen.ShowDefaultProblems;
            Properties.Settings.Default.Save();

            if (startUpScreen.FileOpened)
            {
                // Shows the wait cursor while the main form is built, and clears it before
                // returning.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                if (startUpScreen.OpenedFile != null)
                {
                    // The opened object is cast to CulvertProject. The window title uses its
                    // FileName without the extension.
                    frmMain frm = new frmMain((startUpScreen.OpenedFile as CulvertProject));
                                        
                    frm.Show();
                    frm.ShowInTaskbar = true;
                    frm.WindowState = FormWindowState.Maximized;
                    frm.Text = "Renledex Culvert - " + Path.GetFileNameWithoutExtension((startUpScreen.OpenedFile as CulvertProject).FileName);
                }

                System.Windows.Input.Mouse.OverrideCursor = null;
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Draws a scaled cross-section of the project onto cvs, centred inside 10-unit margins. It
        /// takes one of three paths: a full bottom slab on a design that is not VerticalBox, the
        /// VerticalBox design, or an open-bottom outline for every other case.
        /// </summary>
        public static void DrawCrossSection(Renledex.Interface.DimensionCanvas cvs, object obj)
        {
            CulvertProject culvertData = obj as CulvertProject;

            double bottomSlabThickness = 1.0;
            double topSlabThickness = 1.0;
            double extWallThickness = 1.0;
            double intWallThickness = 1.0;

            // Thicknesses are entered in inches and divided by 12 so they can be added to
            // ClearSpan and ClearHeight in the sums below. A value of zero (magnitude 0.00001 or
            // less) keeps the default of 1.0 instead.
            if (Math.Abs(culvertData.BottomSlabThickness) > 0.00001)
                bottomSlabThickness = (culvertData.BottomSlabThickness / 12.0);

            if (Math.Abs(culvertData.TopSlabThickness) > 0.00001)
                topSlabThickness = (culvertData.TopSlabThickness / 12.0); 

            if (Math.Abs(culvertData.ExteriorWallThickness) > 0.00001)
                extWallThickness = (culvertData.ExteriorWallThickness / 12.0);

            if (Math.Abs(culvertData.InteriorWallThickness) > 0.00001)
                intWallThickness = (culvertData.InteriorWallThickness / 12.0);

            // The bottom slab is drawn only for FullBottomSlab. For any other support
            // its thickness counts as zero.
            if (culvertData.BottomSlabSupport != BottomSlabSupportTypes.FullBottomSlab)
                bottomSlabThickness = 0.0;

            double TMargin = 10;
            double BMargin = 10;
            double LMargin = 10;
            double RMargin = 10;

            // Example: 3 boxes with ClearSpan 10, interior walls 0.5 and exterior walls 0.75 give
            // 30 + 2×0.5 + 2×0.75 = 32.5.
            double totalWidth = (culvertData.NumberOfBoxes) * culvertData.ClearSpan + (culvertData.NumberOfBoxes - 1) * intWallThickness + extWallThickness * 2.0;
            double totalHeight = (culvertData.ClearHeight + bottomSlabThickness + topSlabThickness);

            // Math.Abs keeps the scale positive when the canvas is smaller than the margins.
            double xScale = Math.Abs(((double)cvs.ActualWidth - LMargin - RMargin) / totalWidth);
            double yScale = Math.Abs(((double)cvs.ActualHeight - BMargin - TMargin) / totalHeight);

            double scale = 1.0;

            // The smaller scale makes both directions fit. A 400×300 canvas with width 32.5 and
            // height 12 gives xScale 380/32.5 ≈ 11.69 and yScale 280/12 ≈ 23.33, so 11.69 is used.
            if (xScale < yScale)
                scale = xScale;
            else
                scale = yScale;

            // Splits the unused space evenly for centring. yStroke is negative and is subtracted
            // from BMargin in SetBottom, which raises the drawing by half the spare height.
            double xStroke = ((double)cvs.ActualWidth - totalWidth * scale - LMargin - RMargin) / 2.0;
            double yStroke = -((double)cvs.ActualHeight - totalHeight * scale - TMargin - BMargin) / 2.0;
                        
            // Full-slab case: a filled rectangle for the whole section with one opening cut out
            // for each box.
            if (culvertData.BottomSlabSupport == BottomSlabSupportTypes.FullBottomSlab && culvertData.CulvertDesignType != CulvertDesignTypes.VerticalBox)
            {

                System.Windows.Media.CombinedGeometry combinedGeom = new System.Windows.Media.CombinedGeometry();
                System.Windows.Media.GeometryGroup innerGeoms = new System.Windows.Media.GeometryGroup();
                System.Windows.Media.RectangleGeometry outerGeom = new System.Windows.Media.RectangleGeometry()
                {
                    Rect = new System.Windows.Rect(0, 0, scale * totalWidth, scale * totalHeight)
                };

                // Each opening is built with y pointing up, starting above the bottom slab, bottom
                // haunch and added thickness. It runs up the left wall, cuts the top haunch
                // corners, runs down the right wall and back along the floor in two half-span
                // segments, each raised by AddedThicknessForBottomSlab. Coordinates are cut down
                // to whole numbers.
                for (int i = 0; i < culvertData.NumberOfBoxes; i++)
                {
                    System.Windows.Media.PathFigure innerGeom = new System.Windows.Media.PathFigure();
                    System.Windows.Point point = new System.Windows.Point((int)(scale * (extWallThickness + i * culvertData.ClearSpan + i * intWallThickness)) + 2, 
                        (int)(scale * (bottomSlabThickness + culvertData.BottomHaunchY / 12.0 + culvertData.AddedThicknessForBottomSlab / 12.0)));
                    innerGeom.StartPoint = point;                                        
                    
                    point.Y += (int)(scale * (culvertData.ClearHeight - culvertData.TopHaunchY / 12.0 - culvertData.BottomHaunchY / 12.0 - culvertData.AddedThicknessForBottomSlab / 12.0));
                    innerGeom.Segments.Add(new System.Windows.Media.LineSegment(point, true));

                    point.X += (int)(scale * culvertData.TopHaunchX / 12.0);
                    point.Y += (int)(scale * culvertData.TopHaunchY / 12.0);
                    innerGeom.Segments.Add(new System.Windows.Media.LineSegment(point, true));

                    // For the last box, the end of the top edge is worked out from totalWidth
                    // instead of adding one more span. It therefore lands one exterior wall plus
                    // one haunch in from the right edge, whatever truncation happened earlier.
                    if (i != culvertData.NumberOfBoxes - 1)
                        point.X += (int)(scale * (culvertData.ClearSpan - 2f * culvertData.TopHaunchX / 12.0));
                    else
                        point.X = (int)(scale * (totalWidth - extWallThickness - culvertData.TopHaunchX / 12.0));

                    innerGeom.Segments.Add(new System.Windows.Media.LineSegment(point, true));

                    point.X += (int)(scale * culvertData.TopHaunchX / 12.0);
                    point.Y -= (int)(scale * culvertData.TopHaunchY / 12.0);

                    innerGeom.Segments.Add(new System.Windows.Media.LineSegment(point, true));

                    point.Y -= (int)(scale * (culvertData.ClearHeight - culvertData.BottomHaunchY / 12.0 - culvertData.TopHaunchY / 12.0 - culvertData.AddedThicknessForBottomSlab / 12.0));
                    innerGeom.Segments.Add(new System.Windows.Media.LineSegment(point, true));

                    point.X -= (int)(scale * culvertData.BottomHaunchX / 12.0);
                    point.Y -= (int)(scale * culvertData.BottomHaunchY / 12.0);
                    innerGeom.Segments.Add(new System.Windows.Media.LineSegment(point, true));

                    point.X -= (int)(scale * (culvertData.ClearSpan / 2.0 - culvertData.BottomHaunchX / 12.0));
                    point.Y += (int)(scale * culvertData.AddedThicknessForBottomSlab / 12.0);
                    innerGeom.Segments.Add(new System.Windows.Media.LineSegment(point, true));

                    point.X -= (int)(scale * (culvertData.ClearSpan / 2.0 - culvertData.BottomHaunchX / 12.0));
                    point.Y += (int)(scale * culvertData.AddedThicknessForBottomSlab / 12.0);
                    innerGeom.Segments.Add(new System.Windows.Media.LineSegment(point, true));

                    innerGeom.IsClosed = true;
                    innerGeoms.Children.Add(new System.Windows.Media.PathGeometry() { Figures = new System.Windows.Media.PathFigureCollection() { innerGeom } });
                }

                // Exclude takes all the openings away from the outer rectangle, leaving only the
                // concrete to be filled.
                combinedGeom = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Exclude, outerGeom, innerGeoms);
                
                System.Windows.Shapes.Path p1 = new System.Windows.Shapes.Path()
                {
                    Data = combinedGeom,
                    Stroke = System.Windows.Media.Brushes.Black,
                    StrokeThickness = 1,
                    Fill = System.Windows.Media.Brushes.LightGray
                };
                // The geometry was built with y pointing up. Flipping it vertically shows it the
                // right way up, and SetBottom then anchors it to the bottom margin.
                p1.LayoutTransform = new System.Windows.Media.ScaleTransform(1, -1);
                System.Windows.Controls.Canvas.SetLeft(p1, LMargin + xStroke);
                System.Windows.Controls.Canvas.SetBottom(p1, BMargin - yStroke);
                cvs.Children.Add(p1);

                // Draws a short horizontal joint mark across every wall, at one height or at two.
                if (culvertData.WallJointLocation != WallJointLocations.None)
                {
                    int bottomHeight = (int)(scale * (bottomSlabThickness + culvertData.BottomHaunchY / 12.0));
                    int topHeight = (int)(scale * (bottomSlabThickness + culvertData.ClearHeight - culvertData.TopHaunchY / 12.0));
                    // This offset from the midpoint between the haunches is kept only for joint
                    // locations other than Top, TopAndBottom and Bottom. Those three replace it
                    // just below.
                    int yPos = (int)((bottomHeight + topHeight) / 2.0) - (int)(scale * culvertData.WallJointLocationValue / 12.0);

                    if (culvertData.WallJointLocation == WallJointLocations.Top || culvertData.WallJointLocation == WallJointLocations.TopAndBottom)
                        yPos = topHeight;
                    else if (culvertData.WallJointLocation == WallJointLocations.Bottom)
                        yPos = bottomHeight;

                    // Each pass draws marks on the right exterior wall, each interior wall and the
                    // left exterior wall. TopAndBottom makes a second pass at bottomHeight, and
                    // every other case stops after one pass.
                    while (true)
                    {
                        System.Windows.Point point1 = new System.Windows.Point((int)(scale * (extWallThickness + culvertData.NumberOfBoxes * culvertData.ClearSpan + (culvertData.NumberOfBoxes - 1) * intWallThickness)), yPos);
                        System.Windows.Point point2 = new System.Windows.Point(point1.X + (int)(scale * (extWallThickness)), yPos);

                        // Lines are not flipped like the path above, so y is turned into a
                        // top-down canvas position by subtracting it from cvs.Height.
                        System.Windows.Shapes.Line line = new System.Windows.Shapes.Line()
                        {
                            StrokeThickness = 1,
                            Stroke = System.Windows.Media.Brushes.Black,
                            X1 = point1.X,
                            Y1 = cvs.Height - (point1.Y + BMargin - yStroke),
                            X2 = point2.X + 2,
                            Y2 = cvs.Height - (point2.Y + BMargin - yStroke),
                        };
                        System.Windows.Controls.Canvas.SetLeft(line, LMargin + xStroke);
                        cvs.Children.Add(line);
                        
                        // Interior wall j sits after j openings and j−1 interior walls. With one
                        // box the loop draws nothing.
                        for (int j = 1; j < culvertData.NumberOfBoxes; j++)
                        {
                            point1 = new System.Windows.Point((int)(scale * (extWallThickness + (j) * culvertData.ClearSpan + (j - 1) * intWallThickness)), yPos);
                            point2 = new System.Windows.Point(point1.X + (int)(scale * intWallThickness), yPos);

                            line = new System.Windows.Shapes.Line()
                            {
                                StrokeThickness = 1,
                                Stroke = System.Windows.Media.Brushes.Black,
                                X1 = point1.X,
                                Y1 = cvs.Height - (point1.Y + BMargin - yStroke),
                                X2 = point2.X + 2,
                                Y2 = cvs.Height - (point2.Y + BMargin - yStroke),
                            };
                            System.Windows.Controls.Canvas.SetLeft(line, LMargin + xStroke);
                            cvs.Children.Add(line);
                        }

                        point1 = new System.Windows.Point((int)(scale * extWallThickness), yPos);
                        point2 = new System.Windows.Point(point1.X - (int)(scale * extWallThickness), yPos);

                        line = new System.Windows.Shapes.Line()
                        {
                            StrokeThickness = 1,
                            Stroke = System.Windows.Media.Brushes.Black,
                            X1 = point1.X + 2,
                            Y1 = cvs.Height - (point1.Y + BMargin - yStroke),
                            X2 = point2.X,
                            Y2 = cvs.Height - (point2.Y + BMargin - yStroke),
                        };
                        System.Windows.Controls.Canvas.SetLeft(line, LMargin + xStroke);
                        cvs.Children.Add(line);


                        if (culvertData.WallJointLocation == WallJointLocations.TopAndBottom && yPos == topHeight)
                            yPos = bottomHeight;
                        else
                            break;
                    }
                }
            }
            else if (culvertData.CulvertDesignType == CulvertDesignTypes.VerticalBox)
            {
                // The vertical box is drawn at its Length instead of its section height, so the
                // scale and the centring are worked out again.
                totalHeight = culvertData.Length;

                xScale = Math.Abs(((double)cvs.ActualWidth - LMargin - RMargin) / totalWidth);
                yScale = Math.Abs(((double)cvs.ActualHeight - BMargin - TMargin) / totalHeight);

                scale = 1.0;

                if (xScale < yScale)
                    scale = xScale;
                else
                    scale = yScale;

                xStroke = ((double)cvs.ActualWidth - totalWidth * scale - LMargin - RMargin) / 2.0;
                yStroke = -((double)cvs.ActualHeight - totalHeight * scale - TMargin - BMargin) / 2.0;

                System.Windows.Media.GeometryGroup innerGeoms = new System.Windows.Media.GeometryGroup();
                System.Windows.Media.RectangleGeometry outerGeom = new System.Windows.Media.RectangleGeometry()
                {
                    Rect = new System.Windows.Rect(0, 0, scale * totalWidth, scale * totalHeight)
                };

                // Draw the culvert boxes
                double x = (int)(scale * extWallThickness) + 1;
                double y = (int)(scale * 0.0);

                // Draws twice as many dashed vertical lines as there are boxes. Each is the full
                // height, and they are spaced one ClearSpan apart starting just inside the
                // exterior wall.
                for (int i = 0; i < culvertData.NumberOfBoxes * 2; i++)
                {
                    System.Windows.Media.PathFigure innerGeom = new System.Windows.Media.PathFigure();
                    System.Windows.Point point = new System.Windows.Point(x, y);
                    innerGeom.StartPoint = point;

                    point = new System.Windows.Point(x, y + (int)(scale * culvertData.Length));
                    innerGeom.Segments.Add(new System.Windows.Media.LineSegment(point, true));                    
                    innerGeom.IsClosed = true;
                    innerGeoms.Children.Add(new System.Windows.Media.PathGeometry() { Figures = new System.Windows.Media.PathFigureCollection() { innerGeom } });
                    
                    x = x + (int)(scale * culvertData.ClearSpan);
                    y = (int)(scale * 0.0);
                }

                System.Windows.Shapes.Path p1 = new System.Windows.Shapes.Path()
                {
                    Data = outerGeom,
                    Stroke = System.Windows.Media.Brushes.Black,
                    StrokeThickness = 1,
                    Fill = System.Windows.Media.Brushes.LightGray
                };
                p1.LayoutTransform = new System.Windows.Media.ScaleTransform(1, -1);
                System.Windows.Controls.Canvas.SetLeft(p1, LMargin + xStroke);
                System.Windows.Controls.Canvas.SetBottom(p1, BMargin - yStroke);
                cvs.Children.Add(p1);

                // The dashed lines (1 on, 3 off) are a separate path drawn over the filled
                // rectangle, not subtracted from it.
                System.Windows.Shapes.Path p2 = new System.Windows.Shapes.Path()
                {
                    Data = innerGeoms,
                    Stroke = System.Windows.Media.Brushes.Black,
                    StrokeThickness = 1,
                    StrokeDashArray = { 1.0, 3.0 }
                };
                p2.LayoutTransform = new System.Windows.Media.ScaleTransform(1, -1);
                System.Windows.Controls.Canvas.SetLeft(p2, LMargin + xStroke);
                System.Windows.Controls.Canvas.SetBottom(p2, BMargin - yStroke);
                cvs.Children.Add(p2);
            }
            else
            {
                // Open-bottom outline drawn as one polygon in screen coordinates, with y pointing
                // down. The start point is the bottom-left corner, half the scaled height below
                // the canvas centre.
                System.Windows.Point points = new System.Windows.Point(0, (int)(cvs.ActualHeight / 2.0 + scale *totalHeight/2.0));

                // Draw the outlines of the box
                System.Windows.Shapes.Polygon p1 = new System.Windows.Shapes.Polygon()
                {
                    Fill = System.Windows.Media.Brushes.LightGray,
                    Stroke = System.Windows.Media.Brushes.Black,
                    StrokeThickness = 1
                };


                System.Windows.Point point = new System.Windows.Point(points.X, points.Y);
                p1.Points.Add(point);

                point.Y = points.Y - (int)(scale * totalHeight);
                p1.Points.Add(point);

                point.X = points.X + (int)(scale * totalWidth);
                point.Y = points.Y - (int)(scale * totalHeight);
                p1.Points.Add(point);

                point.X = points.X + (int)(scale * totalWidth);
                point.Y = points.Y;
                p1.Points.Add(point);

                // Boxes are visited from right to left, continuing the bottom edge. Each adds a
                // notch that rises into an opening with cut top-haunch corners and then drops back
                // to the base line, leaving the bottom open.
                for (int i = culvertData.NumberOfBoxes - 1; i >= 0; i--)
                {
                    point.X = points.X + (int)(scale * (extWallThickness + (i + 1) * culvertData.ClearSpan + i * intWallThickness));
                    point.Y = points.Y;
                    p1.Points.Add(point);

                    point.X = points.X + (int)(scale * (extWallThickness + (i + 1) * culvertData.ClearSpan + i * intWallThickness));
                    point.Y = points.Y - (int)(scale * (culvertData.ClearHeight - culvertData.TopHaunchY / 12.0));
                    p1.Points.Add(point);

                    point.X = points.X + (int)(scale * (extWallThickness - culvertData.TopHaunchX / 12.0 + (i + 1) * culvertData.ClearSpan + i * intWallThickness));
                    point.Y = points.Y - (int)(scale * (culvertData.ClearHeight));
                    p1.Points.Add(point);

                    point.X = points.X + (int)(scale * (extWallThickness + culvertData.TopHaunchX / 12.0 + i * culvertData.ClearSpan + i * intWallThickness));
                    point.Y = points.Y - (int)(scale * (culvertData.ClearHeight));
                    p1.Points.Add(point);

                    point.X = points.X + (int)(scale * (extWallThickness + i * culvertData.ClearSpan + i * intWallThickness));
                    point.Y = points.Y - (int)(scale * (culvertData.ClearHeight - culvertData.TopHaunchY / 12.0));
                    p1.Points.Add(point);

                    point.X = points.X + (int)(scale * (extWallThickness + i * culvertData.ClearSpan + i * intWallThickness));
                    point.Y = points.Y;
                    p1.Points.Add(point);
                }
                p1.Points.Add(points);

                // Mirrors the polygon top to bottom inside its own height so the openings face up.
                // With minY 50 and maxY 200, a point at y 60 moves to 50 + (200 − 60) = 190.
                if (culvertData.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                {
                    double maxY = double.NegativeInfinity;
                    double minY = double.PositiveInfinity;

                    foreach (System.Windows.Point p in p1.Points)
                    {
                        if (p.Y < minY)
                            minY = p.Y;

                        if (p.Y > maxY)
                            maxY = p.Y;
                    }

                    int numPoints = p1.Points.Count();
                    System.Windows.Media.PointCollection newPoints = new System.Windows.Media.PointCollection();
                    for (int i = 0; i < numPoints; i++)
                    {
                        double yDist = maxY - p1.Points[i].Y;
                        newPoints.Add(new System.Windows.Point(p1.Points[i].X, ((int)(minY + yDist))));
                    }

                    p1.Points = newPoints;
                }

                System.Windows.Controls.Canvas.SetLeft(p1, LMargin + xStroke);
                System.Windows.Controls.Canvas.SetBottom(p1, BMargin - yStroke);
                cvs.Children.Add(p1);
            }

        }
        

        /// <summary>
        /// Loads the sample projects embedded as ".etcx" resources, in resource-name order. Older
        /// CCulvertData objects are converted with ConvertToProject.
        /// </summary>
        private static ObservableCollection<object> GetDefaultProblems()
    {
      ObservableCollection<object> returnList = new ObservableCollection<object>();
      Assembly _assembly = System.Reflection.Assembly.GetExecutingAssembly();
      string[] resourceNames = _assembly.GetManifestResourceNames();
      resourceNames = resourceNames.OrderBy(w => w.ToString()).ToArray();

      if (resourceNames != null && resourceNames.GetLength(0) > 0)
      {
        foreach (string rName in resourceNames)
        {
          if (Path.GetExtension(rName) == ".etcx")
          {
            using (var resource = _assembly.GetManifestResourceStream(rName))
            {
              try
              {
                CulvertProject data = null;
                var fmt = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                // Any resource that fails to deserialize, or that holds some other type (which
                // leaves data null), throws before it is added. The empty catch then skips it, so
                // one bad resource does not stop the rest.
                object d = fmt.Deserialize(resource);

                if (d is CulvertProject)
                  data = (CulvertProject)d;
                else if (d is CCulvertData)
                  data = ((CCulvertData)d).ConvertToProject();

                // The display name is taken from FilePath without its extension.
                data.FileName = Path.GetFileNameWithoutExtension(data.FilePath);
                returnList.Add(data);
              }
              catch { }
            }
          }
        }
      }

      return returnList;
    }

    /// <summary>
    /// Releases the semaphore before ending the message loop. Main's check after Application.Run
    /// then finds it null and skips closing it again.
    /// </summary>
    public static void ApplicationExit()
    {
      if (drm != null && drm.DRMNetworkSemaphore != null)
      {
        drm.DRMNetworkSemaphore.Close();
        drm.DRMNetworkSemaphore = null;
      }

      Application.Exit();
    }

    /// <summary>
    /// Shows an error report for an unhandled UI-thread exception and then closes every open form.
    /// </summary>
    static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
    {
      // Get the current project in case there is an error with the program.
      CulvertProject cData = null;

      // First, get the current data from the open main window.
      foreach (object o in Application.OpenForms)
      {
        // If more than one main form is open, the last one in OpenForms supplies the project.
        if (o is frmMain)
          cData = (o as frmMain).m_oCulvertData;
      }

      // Open the error report window.
      Renledex.Interface.winErrorReport newWindow = new Renledex.Interface.winErrorReport();
      newWindow.ViewModel.SetErrorMessage(e.Exception);
      newWindow.ViewModel.Report.programName = "Renledex Culvert";
      newWindow.ViewModel.Report.programVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
      // The current project is attached to the report only if the report says it can save it. This
      // also covers the case where no main form was open.
      if (newWindow.ViewModel.Report.CanSave(cData) == true)
        newWindow.ViewModel.Report.projectFile = cData;

      newWindow.ShowDialog();

      // Make sure all file streams are closed.
      FormCollection fc = System.Windows.Forms.Application.OpenForms;
      for (int i = 0; i < fc.Count; i++)
      {
        if (fc[i] != null && !fc[i].IsDisposed)
          fc[i].Close();
      }
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {

    }
  }
}
