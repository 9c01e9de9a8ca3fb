/*
 * Converts stored engineering quantities into the project's chosen display units for WPF bindings,
 * parses edited text back into storage units, and batches property-change notifications through a
 * dispatcher timer. Setting ProjectInfo, which the constructor does, rebuilds every converter
 * field, and each converter holds a reference to that same ProjectInformation. Apart from
 * DegToRadConverter, each converter's Convert turns a double from its fixed storage unit into the
 * display unit read from that object at call time, then formats it with stringFormat; ConvertBack
 * parses text and converts it the other way. Property setters only queue a name, and
 * updateTimer_Tick later raises PropertyChanged once per queued name. InitializeTimer is what
 * attaches that handler, so it has to run before queued names can be delivered by it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Threading;
using System.ComponentModel;

namespace Renledex
{
    /// <summary>
    /// Serves as a markup extension whose value is the instance itself and as a property-change
    /// source; all change events go through the two-set queue and the timer declared below rather
    /// than being raised from the setters.
    /// </summary>
    public class UnitManager: MarkupExtension, Interfaces.INotifyPropertyChanged, INotifyPropertyChanged
    {
        #region Variables
        /// <summary>
        /// Converter fields are named by quantity, display scale (Large or Small) and the storage
        /// unit given to their constructor. InitializeConverters replaces all of them at once
        /// whenever ProjectInfo is set, so a converter reference taken earlier keeps pointing at
        /// the old instance.
        /// </summary>
        DegToRadConverter                   ang_Deg_RAD;
        AreaLargeConverter                  area_Large_FT2;
        AreaLargeConverter                  area_Large_IN2;
        AreaSmallConverter                  area_Small_FT2;
        AreaSmallConverter                  area_Small_IN2;
        DensityLargeConverter               den_Large_KCF;
        DensityLargeConverter               den_Large_PCF;
        DensitySmallConverter               den_Small_KCF;
        DensitySmallConverter               den_Small_PCF;
        ForceLargeConverter                 for_Large_KIP;
        ForceLargeConverter                 for_Large_LB;
        ForceSmallConverter                 for_Small_KIP;
        ForceSmallConverter                 for_Small_LB;
        LengthLargeConverter                len_Large_FT;
        LengthLargeConverter                len_Large_IN;
        LengthSmallConverter                len_Small_FT;
        LengthSmallConverter                len_Small_IN;
        LineLoadLargeConverter              lin_Large_KLF;
        LineLoadLargeConverter              lin_Large_PLF;
        LineLoadSmallConverter              lin_Small_KLF;
        LineLoadSmallConverter              lin_Small_PLF;
        MomentLargeConverter                mom_Large_KIPFT;
        MomentLargeConverter                mom_Large_KIPIN;
        MomentSmallConverter                mom_Small_KIPFT;
        MomentSmallConverter                mom_Small_KIPIN;
        MomentOfInertiaLargeConverter       moi_Large_FT4;
        MomentOfInertiaLargeConverter       moi_Large_IN4;
        MomentOfInertiaSmallConverter       moi_Small_FT4;
        MomentOfInertiaSmallConverter       moi_Small_IN4;
        /// <summary>
        /// Backing field for ProjectInfo. Every converter built by InitializeConverters keeps this
        /// same reference and reads its display units and stringFormat on each call, so changes
        /// made to that object show on the next conversion without rebuilding anything.
        /// </summary>
        ProjectInformation                  projectInfo;
        PressureLargeConverter              prs_Large_KSF;
        PressureLargeConverter              prs_Large_PSI;
        PressureSmallConverter              prs_Small_KSF;
        PressureSmallConverter              prs_Small_PSI;
        SectionModulusLargeConverter        sec_Large_FT3;
        SectionModulusLargeConverter        sec_Large_IN4;
        SectionModulusSmallConverter        sec_Small_FT3;
        SectionModulusSmallConverter        sec_Small_IN3;
        /// <summary>
        /// Selects which of the two name sets collects new notifications; it only ever holds 0 or 1
        /// because the tick advances it modulo 2.
        /// </summary>
        int                                 setIndex;
        /// <summary>
        /// Excluded from runtime serialization. The initializer's timer belongs to the dispatcher
        /// of the constructing thread and has no Tick handler attached here, yet
        /// NotifyPropertyChanged starts it from the constructor onward until InitializeTimer swaps
        /// in a timer wired to updateTimer_Tick.
        /// </summary>
        [NonSerialized]
        public DispatcherTimer              updateTimer = new DispatcherTimer();
        /// <summary>
        /// Two name sets used in turn, one collecting while the other is flushed. A HashSet holds
        /// each name once, so setting AREA_Large_FT2 three times before a tick queues one entry and
        /// raises one event.
        /// </summary>
        HashSet<string>[]                   updatingProp = Enumerable.Range(0, 2).Select(i => new HashSet<string>()).ToArray();
        #endregion
         /// <summary>
         /// Field initializers have already created the timer and both name sets, which the
         /// ProjectInfo setter needs because it queues ProjectInfo and builds every converter here.
         /// A null argument is stored as is; the converters then hold null and fail only when they
         /// first get a double or a string to convert.
         /// </summary>
         public UnitManager(ProjectInformation units)
        {            
            ProjectInfo = units;         
        }

        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate behind the
        /// event, so subscribers are not serialized along with this object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        /// <summary>
        /// Every converter property follows this shape: the setter stores the instance and only
        /// queues its name, so PropertyChanged fires on a later timer tick, never inside the
        /// setter. No old-versus-new check is made, so assigning the same instance again still
        /// queues a notification.
        /// </summary>
        public DegToRadConverter ANG_Deg_RAD
        {
            get { return this.ang_Deg_RAD; }
            set
            {
                this.ang_Deg_RAD = value;
                NotifyPropertyChanged("ANG_Deg_RAD");
            }
        }
        public AreaLargeConverter AREA_Large_FT2
        {
            get { return this.area_Large_FT2; }
            set
            {
                this.area_Large_FT2 = value;
                NotifyPropertyChanged("AREA_Large_FT2");
            }
        }
        public AreaLargeConverter AREA_Large_IN2
        {
            get { return this.area_Large_IN2; }
            set
            {
                this.area_Large_IN2 = value;
                NotifyPropertyChanged("AREA_Large_IN2");
            }
        }
        public AreaSmallConverter AREA_Small_FT2
        {
            get { return this.area_Small_FT2; }
            set
            {
                this.area_Small_FT2 = value;
                NotifyPropertyChanged("AREA_Small_FT2");
            }
        }
        public AreaSmallConverter AREA_Small_IN2
        {
            get { return this.area_Small_IN2; }
            set
            {
                this.area_Small_IN2 = value;
                NotifyPropertyChanged("AREA_Small_IN2");
            }
        }
        public DensityLargeConverter DEN_Large_KCF
        {
            get { return this.den_Large_KCF; }
            set
            {
                this.den_Large_KCF = value;
                NotifyPropertyChanged("DEN_Large_KCF");
            }
        }
        public DensityLargeConverter DEN_Large_PCF
        {
            get { return this.den_Large_PCF; }
            set
            {
                this.den_Large_PCF = value;
                NotifyPropertyChanged("DEN_Large_PCF");
            }
        }
        public DensitySmallConverter DEN_Small_KCF
        {
            get { return this.den_Small_KCF; }
            set
            {
                this.den_Small_KCF = value;
                NotifyPropertyChanged("DEN_Small_KCF");
            }
        }
        public DensitySmallConverter DEN_Small_PCF
        {
            get { return this.den_Small_PCF; }
            set
            {
                this.den_Small_PCF = value;
                NotifyPropertyChanged("DEN_Small_PCF");
            }
        }
        /// <summary>
        /// Built by InitializeConverters with Units.Force.K as its storage unit. Pick the KIP or LB
        /// property to match the unit the bound source double is kept in, and the Large or Small
        /// one to match the display setting read from the project.
        /// </summary>
        public ForceLargeConverter FOR_Large_KIP
        {
            get { return this.for_Large_KIP; }
            set
            {
                this.for_Large_KIP = value;
                NotifyPropertyChanged("FOR_Large_KIP");
            }
        }
        public ForceLargeConverter FOR_Large_LB
        {
            get { return this.for_Large_LB; }
            set
            {
                this.for_Large_LB = value;
                NotifyPropertyChanged("FOR_Large_LB");
            }
        }
        public ForceSmallConverter FOR_Small_KIP
        {
            get { return this.for_Small_KIP; }
            set
            {
                this.for_Small_KIP = value;
                NotifyPropertyChanged("FOR_Small_KIP");
            }
        }
        public ForceSmallConverter FOR_Small_LB
        {
            get { return this.for_Small_LB; }
            set
            {
                this.for_Small_LB = value;
                NotifyPropertyChanged("FOR_Small_LB");
            }
        }
        public LengthLargeConverter LEN_Large_FT
        {
            get { return this.len_Large_FT; }
            set
            {
                this.len_Large_FT = value;
                NotifyPropertyChanged("LEN_Large_FT");
            }
        }
        public LengthLargeConverter LEN_Large_IN
        {
            get { return this.len_Large_IN; }
            set
            {
                this.len_Large_IN = value;
                NotifyPropertyChanged("LEN_Large_IN");
            }
        }
        public LengthSmallConverter LEN_Small_FT
        {
            get { return this.len_Small_FT; }
            set
            {
                this.len_Small_FT = value;
                NotifyPropertyChanged("LEN_Small_FT");
            }
        }
        public LengthSmallConverter LEN_Small_IN
        {
            get { return this.len_Small_IN; }
            set
            {
                this.len_Small_IN = value;
                NotifyPropertyChanged("LEN_Small_IN");
            }
        }
        public LineLoadLargeConverter LIN_Large_KLF
        {
            get { return this.lin_Large_KLF; }
            set
            {
                this.lin_Large_KLF = value;
                NotifyPropertyChanged("LIN_Large_KLF");
            }
        }
        public LineLoadLargeConverter LIN_Large_PLF
        {
            get { return this.lin_Large_PLF; }
            set
            {
                this.lin_Large_PLF = value;
                NotifyPropertyChanged("LIN_Large_PLF");
            }
        }
        public LineLoadSmallConverter LIN_Small_KLF
        {
            get { return this.lin_Small_KLF; }
            set
            {
                this.lin_Small_KLF = value;
                NotifyPropertyChanged("LIN_Small_KLF");
            }
        }
        public LineLoadSmallConverter LIN_Small_PLF
        {
            get { return this.lin_Small_PLF; }
            set
            {
                this.lin_Small_PLF = value;
                NotifyPropertyChanged("LIN_Small_PLF");
            }
        }
        public MomentOfInertiaLargeConverter MOI_Large_FT4
        {
            get { return this.moi_Large_FT4; }
            set
            {
                this.moi_Large_FT4 = value;
                NotifyPropertyChanged("MOI_Large_FT4");
            }
        }
        public MomentOfInertiaLargeConverter MOI_Large_IN4
        {
            get { return this.moi_Large_IN4; }
            set
            {
                this.moi_Large_IN4 = value;
                NotifyPropertyChanged("MOI_Large_IN4");
            }
        }
        public MomentOfInertiaSmallConverter MOI_Small_FT4
        {
            get { return this.moi_Small_FT4; }
            set
            {
                this.moi_Small_FT4 = value;
                NotifyPropertyChanged("MOI_Small_FT4");
            }
        }
        public MomentOfInertiaSmallConverter MOI_Small_IN4
        {
            get { return this.moi_Small_IN4; }
            set
            {
                this.moi_Small_IN4 = value;
                NotifyPropertyChanged("MOI_Small_IN4");
            }
        }
        public MomentLargeConverter MOM_Large_KIPFT
        {
            get { return this.mom_Large_KIPFT; }
            set
            {
                this.mom_Large_KIPFT = value;
                NotifyPropertyChanged("MOM_Large_KIPFT");
            }
        }
        public MomentLargeConverter MOM_Large_KIPIN
        {
            get { return this.mom_Large_KIPIN; }
            set
            {
                this.mom_Large_KIPIN = value;
                NotifyPropertyChanged("MOM_Large_KIPIN");
            }
        }
        public MomentSmallConverter MOM_Small_KIPFT
        {
            get { return this.mom_Small_KIPFT; }
            set
            {
                this.mom_Small_KIPFT = value;
                NotifyPropertyChanged("MOM_Small_KIPFT");
            }
        }
        public MomentSmallConverter MOM_Small_KIPIN
        {
            get { return this.mom_Small_KIPIN; }
            set
            {
                this.mom_Small_KIPIN = value;
                NotifyPropertyChanged("MOM_Small_KIPIN");
            }
        }
        public Interfaces.INotifyPropertyChanged notParent { get; set; }
        /// <summary>
        /// Replacing the project rebuilds every converter, which also drops each converter's
        /// remembered last-good text.
        /// </summary>
        public ProjectInformation ProjectInfo
        {
            get { return this.projectInfo; }
            set
            {
                this.projectInfo = value;
                // Only queued here. When this runs on the timer's dispatcher thread, the event is
                // raised on a later tick, so listeners that react to it already find the rebuilt
                // converters.
                NotifyPropertyChanged("ProjectInfo");
                // Writes the backing fields directly and bypasses the setters, so no converter
                // property names are queued; only ProjectInfo is reported for the whole rebuild.
                InitializeConverters();
            }
        }
        public string PropertyName { get; set; }
        public PressureLargeConverter PRS_Large_KSF
        {
            get { return this.prs_Large_KSF; }
            set
            {
                this.prs_Large_KSF = value;
                NotifyPropertyChanged("PRS_Large_KSF");
            }
        }
        public PressureLargeConverter PRS_Large_PSI
        {
            get { return this.prs_Large_PSI; }
            set
            {
                this.prs_Large_PSI = value;
                NotifyPropertyChanged("PRS_Large_PSI");
            }
        }
        public PressureSmallConverter PRS_Small_KSF
        {
            get { return this.prs_Small_KSF; }
            set
            {
                this.prs_Small_KSF = value;
                NotifyPropertyChanged("PRS_Small_KSF");
            }
        }
        public PressureSmallConverter PRS_Small_PSI
        {
            get { return this.prs_Small_PSI; }
            set
            {
                this.prs_Small_PSI = value;
                NotifyPropertyChanged("PRS_Small_PSI");
            }
        }
        public SectionModulusLargeConverter SEC_Large_FT3
        {
            get { return this.sec_Large_FT3; }
            set
            {
                this.sec_Large_FT3 = value;
                NotifyPropertyChanged("SEC_Large_FT3");
            }
        }
        public SectionModulusLargeConverter SEC_Large_IN4
        {
            get { return this.sec_Large_IN4; }
            set
            {
                this.sec_Large_IN4 = value;
                NotifyPropertyChanged("SEC_Large_IN4");
            }
        }
        public SectionModulusSmallConverter SEC_Small_FT3
        {
            get { return this.sec_Small_FT3; }
            set
            {
                this.sec_Small_FT3 = value;
                NotifyPropertyChanged("SEC_Small_FT3");
            }
        }
        public SectionModulusSmallConverter SEC_Small_IN3
        {
            get { return this.sec_Small_IN3; }
            set
            {
                this.sec_Small_IN3 = value;
                NotifyPropertyChanged("SEC_Small_IN3");
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Replaces the field-initializer timer with one that has updateTimer_Tick attached. Names
        /// already queued stay in the current set and are flushed by the first tick after the next
        /// NotifyPropertyChanged starts this new timer. Calling it again creates another timer, and
        /// the one it replaces keeps its handler attached.
        /// </summary>
        public void InitializeTimer()
        {
            updateTimer = new DispatcherTimer();
            // Only a starting value: NotifyPropertyChanged sets the interval to 1 ms on each call
            // before starting the timer.
            updateTimer.Interval = TimeSpan.FromMilliseconds(0.1);
            updateTimer.Tick += updateTimer_Tick;

        }
        /// <summary>
        /// Queues the name in the set chosen by setIndex and switches the timer on; listeners hear
        /// about it only when the tick handler runs. The HashSet also accepts null, which is later
        /// raised as PropertyChangedEventArgs with a null name.
        /// </summary>
        public void NotifyPropertyChanged(string property)
        {
            updatingProp[setIndex].Add(property);
            updateTimer.Interval = TimeSpan.FromMilliseconds(1);
            // IsEnabled and Start both switch the timer on. The tick handler switches it off again
            // after one flush, so calls made before the next tick share a single flush.
            updateTimer.IsEnabled = true;
            updateTimer.Start();
        }
        /// <summary>
        /// Builds a new converter for each scale and storage unit from the current ProjectInfo, all
        /// sharing that one reference. The converter constructors only store their arguments, so
        /// nothing here reads the project, and a null ProjectInfo passes through without error.
        /// </summary>
        private void InitializeConverters()
        {
            // The IN and FT instances differ only in their storage unit; both display in the
            // project's LengthSmall unit.
            len_Small_IN    = new LengthSmallConverter(ProjectInfo, Units.Length.IN);
            len_Small_FT    = new LengthSmallConverter(ProjectInfo, Units.Length.FT);
            len_Large_IN    = new LengthLargeConverter(ProjectInfo, Units.Length.IN);
            len_Large_FT    = new LengthLargeConverter(ProjectInfo, Units.Length.FT);

            area_Small_IN2  = new AreaSmallConverter(ProjectInfo, Units.Area.IN2);
            area_Small_FT2  = new AreaSmallConverter(ProjectInfo, Units.Area.FT2);
            area_Large_IN2  = new AreaLargeConverter(ProjectInfo, Units.Area.IN2);
            area_Large_FT2  = new AreaLargeConverter(ProjectInfo, Units.Area.FT2);

            den_Small_PCF   = new DensitySmallConverter(ProjectInfo, Units.Density.PCF);
            den_Small_KCF   = new DensitySmallConverter(ProjectInfo, Units.Density.KCF);
            den_Large_PCF   = new DensityLargeConverter(ProjectInfo, Units.Density.PCF);
            den_Large_KCF   = new DensityLargeConverter(ProjectInfo, Units.Density.KCF);

            for_Small_LB    = new ForceSmallConverter(ProjectInfo, Units.Force.LB);
            // The KIP-named fields are built with Units.Force.K as their storage unit.
            for_Small_KIP   = new ForceSmallConverter(ProjectInfo, Units.Force.K);
            for_Large_LB    = new ForceLargeConverter(ProjectInfo, Units.Force.LB);
            for_Large_KIP   = new ForceLargeConverter(ProjectInfo, Units.Force.K);

            lin_Small_PLF   = new LineLoadSmallConverter(ProjectInfo, Units.LineLoad.PLF);
            lin_Small_KLF   = new LineLoadSmallConverter(ProjectInfo, Units.LineLoad.KLF);
            lin_Large_PLF   = new LineLoadLargeConverter(ProjectInfo, Units.LineLoad.PLF);
            lin_Large_KLF   = new LineLoadLargeConverter(ProjectInfo, Units.LineLoad.KLF);

            // Moment storage units are KIPIN and KIPFT; the display unit comes from MomentSmall or
            // MomentLarge on the project.
            mom_Small_KIPIN = new MomentSmallConverter(ProjectInfo, Units.Moment.KIPIN);
            mom_Small_KIPFT = new MomentSmallConverter(ProjectInfo, Units.Moment.KIPFT);
            mom_Large_KIPIN = new MomentLargeConverter(ProjectInfo, Units.Moment.KIPIN);
            mom_Large_KIPFT = new MomentLargeConverter(ProjectInfo, Units.Moment.KIPFT);

            moi_Small_IN4   = new MomentOfInertiaSmallConverter(ProjectInfo, Units.MomentofInertia.IN4);
            moi_Small_FT4   = new MomentOfInertiaSmallConverter(ProjectInfo, Units.MomentofInertia.FT4);
            moi_Large_IN4   = new MomentOfInertiaLargeConverter(ProjectInfo, Units.MomentofInertia.IN4);
            moi_Large_FT4   = new MomentOfInertiaLargeConverter(ProjectInfo, Units.MomentofInertia.FT4);

            prs_Small_PSI   = new PressureSmallConverter(ProjectInfo, Units.Pressure.PSI);
            prs_Small_KSF   = new PressureSmallConverter(ProjectInfo, Units.Pressure.KSF);
            prs_Large_PSI   = new PressureLargeConverter(ProjectInfo, Units.Pressure.PSI);
            prs_Large_KSF   = new PressureLargeConverter(ProjectInfo, Units.Pressure.KSF);

            sec_Small_IN3   = new SectionModulusSmallConverter(ProjectInfo, Units.SectionModulus.IN3);
            sec_Small_FT3   = new SectionModulusSmallConverter(ProjectInfo, Units.SectionModulus.FT3);
            sec_Large_IN4   = new SectionModulusLargeConverter(ProjectInfo, Units.SectionModulus.IN3);
            sec_Large_FT3   = new SectionModulusLargeConverter(ProjectInfo, Units.SectionModulus.FT3);

            // Takes no storage unit; of the project it reads only stringFormat.
            ang_Deg_RAD     = new DegToRadConverter(ProjectInfo);
        }
        /// <summary>
        /// Flushes one name set, raising each queued name once in the set's enumeration order,
        /// which a HashSet does not tie to the order the names were queued.
        /// </summary>
        private void updateTimer_Tick(object sender, EventArgs e)
        {
            // Flips the index before raising events. A handler that sets another property then
            // adds to the other set instead of the one being enumerated, which would make the
            // foreach throw. Example: A and B are queued in set 0; the tick takes set 0 and the
            // index becomes 1; a handler for A queues C into set 1, and C goes out on the next
            // tick.
            int current = setIndex;
            setIndex = (setIndex + 1) % 2;
            // Switched off before the loop, so a NotifyPropertyChanged made by a handler turns it
            // back on, and the name that handler queued is not left waiting.
            updateTimer.IsEnabled = false;
            foreach (string name in updatingProp[current])
            {
                // Tested for each name. With no subscribers nothing is raised, but the set is
                // still cleared below, so the pending names are dropped.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
            // Emptied now so that the set is clean when the next tick flips setIndex back and it
            // starts collecting again.
            updatingProp[current].Clear();
        }
        #endregion

        #region MarkupExtensionOverrides

        /// <summary>
        /// Returns this instance itself, so XAML using the extension reaches this object's
        /// converter properties and notifications.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        #endregion

        #region UnitConverters
        /// <summary>
        /// Area converter for the Large display scale. Storage is fixed when the converter is
        /// built, while the display unit is read from projInfo.AreaLarge on every call, so a change
        /// to the project's choice applies on the next conversion.
        /// </summary>
        public class AreaLargeConverter : IValueConverter
        {
            #region FromInches
            /// <summary>
            /// The most recent ConvertBack text that parsed, kept as the fallback for text that
            /// does not. One instance backs each UnitManager property, so every binding using
            /// AREA_Large_IN2, for example, shares this one memory.
            /// </summary>
            private string                      lastConvertBackString;
            private ProjectInformation          projInfo;
            private Units.Area                  Storage;

            public AreaLargeConverter(ProjectInformation output, Units.Area storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            /// <summary>
            /// Only a boxed double is accepted; null, strings and other numeric boxes such as int
            /// or decimal give null instead of an exception. targetType, parameter and culture take
            /// no part in the result.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage,projInfo.AreaLarge).ToString(projInfo.stringFormat);
            }

            /// <summary>
            /// Parses with double.TryParse(string, out), which uses the current thread culture and
            /// allows thousands separators, so the culture argument has no effect. Example under an
            /// en-US culture: "1,250" parses as 1250, is remembered, and is converted from
            /// AreaLarge to Storage.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        // Saved only after a successful parse; rejected text never replaces it.
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.AreaLarge, this.Storage);
                    }
                        
                    else
                    {
                        // On unparsable text, the last good text is parsed again and returned as a
                        // number in Storage units. If nothing has parsed yet, the field is null,
                        // TryParse fails and the result is 0.
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.AreaLarge, this.Storage);
                    }                        
                }
            }
            #endregion
        }
        /// <summary>
        /// Same scheme as AreaLargeConverter, but the display unit comes from projInfo.AreaSmall,
        /// so the Small and Large area properties can show one stored value in two different units.
        /// </summary>
        public class AreaSmallConverter : IValueConverter
        {
            #region FromInches
            /// <summary>
            /// Held per instance and starts out empty whenever ProjectInfo is set, since
            /// InitializeConverters makes new converters.
            /// </summary>
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.Area Storage;

            public AreaSmallConverter(ProjectInformation output, Units.Area storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            /// <summary>
            /// Example: with Storage IN2, a source value of 144.0 is passed to Convert(IN2,
            /// AreaSmall), and the result is formatted with the project's stringFormat.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.AreaSmall).ToString(projInfo.stringFormat);
            }

            /// <summary>
            /// Input that is not a string, including null, returns null rather than a number.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.AreaSmall, this.Storage);
                    }

                    else
                    {
                        // The fallback reparses the remembered text with the current AreaSmall
                        // unit. If the project's unit changed since that text was accepted, the
                        // same text now yields a different storage value.
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.AreaSmall, this.Storage);
                    }
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Angle converter without a storage unit: Convert runs the double through DEG_RAD and
        /// ConvertBack runs the parsed text through RAD_DEG; the project supplies only
        /// stringFormat.
        /// </summary>
        public class DegToRadConverter : IValueConverter
        {
            #region FromInches
            /// <summary>
            /// Remembered input text for the fallback path, kept per instance as in the other
            /// converters.
            /// </summary>
            private string lastConvertBackString;
            private ProjectInformation projInfo;

            public DegToRadConverter(ProjectInformation output)
            {
                this.projInfo = output;
            }

            /// <summary>
            /// Non-double input, such as a boxed float, yields null.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).DEG_RAD().ToString(projInfo.stringFormat);
            }

            /// <summary>
            /// For every string input the result is a boxed double rather than null, because a
            /// failed parse falls through to the remembered text or to 0.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.RAD_DEG();
                    }

                    else
                    {
                        // Empty text also fails TryParse and takes this path, sending back RAD_DEG
                        // of the last good number.
                        double.TryParse(lastConvertBackString, out test);
                        return test.RAD_DEG();
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Density converter for the Large scale, reading DensityLarge for display; the PCF and KCF
        /// instances differ only in Storage.
        /// </summary>
        public class DensityLargeConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            /// <summary>
            /// Storage unit fixed at construction; InitializeConverters passes Units.Density.PCF or
            /// KCF.
            /// </summary>
            private Units.Density Storage;

            public DensityLargeConverter(ProjectInformation output, Units.Density storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.DensityLarge).ToString(projInfo.stringFormat);
            }

            /// <summary>
            /// The default number style accepts surrounding whitespace, so " 150 " parses and is
            /// remembered exactly as typed, spaces included.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.DensityLarge, this.Storage);
                    }

                    else
                    {
                        // Reached for text such as "150 pcf": the unit suffix makes TryParse fail,
                        // so the last accepted text is converted instead.
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.DensityLarge, this.Storage);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Density at the Small display scale, read from projInfo.DensitySmall on each call.
        /// </summary>
        public class DensitySmallConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.Density Storage;

            public DensitySmallConverter(ProjectInformation output, Units.Density storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            /// <summary>
            /// The number goes from Storage to DensitySmall here; ConvertBack passes the same two
            /// units in reverse order to go back.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.DensitySmall).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    // A successful parse both returns the converted value and overwrites the
                    // fallback text.
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.DensitySmall, this.Storage);
                    }

                    else
                    {
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.DensitySmall, this.Storage);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Force converter for the Large display scale; FOR_Large_KIP's instance has Storage
        /// Units.Force.K and FOR_Large_LB's has Units.Force.LB.
        /// </summary>
        public class ForceLargeConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.Force Storage;

            public ForceLargeConverter(ProjectInformation output, Units.Force storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.ForceLarge).ToString(projInfo.stringFormat);
            }

            /// <summary>
            /// Example: ConvertBack("20") remembers "20" and returns 20 converted from ForceLarge
            /// to Storage. A later ConvertBack("20k") fails to parse and, with the display unit
            /// unchanged, returns that same conversion of 20 again, so the source keeps its last
            /// good number.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.ForceLarge, this.Storage);
                    }

                    else
                    {
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.ForceLarge, this.Storage);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Force at the Small display scale, read from projInfo.ForceSmall.
        /// </summary>
        public class ForceSmallConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.Force Storage;

            public ForceSmallConverter(ProjectInformation output, Units.Force storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            /// <summary>
            /// A double? source is boxed as a plain double when it has a value and as null when it
            /// does not, so an empty nullable gives null here.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.ForceSmall).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    // parameter and targetType play no part, so the same number comes back
                    // whatever the binding asks for.
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.ForceSmall, this.Storage);
                    }

                    else
                    {
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.ForceSmall, this.Storage);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Length at the Large display scale: Storage IN or FT is fixed at construction, and the
        /// display unit is read from projInfo.LengthLarge on each call.
        /// </summary>
        public class LengthLargeConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            /// <summary>
            /// Storage unit given by InitializeConverters, either Units.Length.IN or
            /// Units.Length.FT.
            /// </summary>
            private Units.Length Storage;

            public LengthLargeConverter(ProjectInformation output, Units.Length storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            /// <summary>
            /// Example: LEN_Large_FT's instance passes 12.5 through Convert(FT, LengthLarge) and
            /// formats the result with stringFormat. If projInfo is null, reading LengthLarge
            /// throws here.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.LengthLarge).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    // Parsed numbers may be negative or zero; no range is checked before
                    // conversion.
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.LengthLarge, this.Storage);
                    }

                    else
                    {
                        // Text carrying unit marks fails TryParse and falls back to the last plain
                        // number accepted.
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.LengthLarge, this.Storage);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Length at the Small display scale, read from projInfo.LengthSmall; LEN_Small_IN and
        /// LEN_Small_FT hold the two instances.
        /// </summary>
        public class LengthSmallConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.Length Storage;

            public LengthSmallConverter(ProjectInformation output, Units.Length storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            /// <summary>
            /// Nothing is cached between calls, so each refresh reads the current display unit and
            /// stringFormat.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.LengthSmall).ToString(projInfo.stringFormat);
            }

            /// <summary>
            /// Each instance converts text on its own; the IN and FT instances keep separate
            /// last-good text.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.LengthSmall, this.Storage);
                    }

                    else
                    {
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.LengthSmall, this.Storage);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Line load at the Large display scale; the PLF and KLF instances differ only in Storage.
        /// </summary>
        public class LineLoadLargeConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.LineLoad Storage;

            public LineLoadLargeConverter(ProjectInformation output, Units.LineLoad storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            /// <summary>
            /// Display unit is projInfo.LineLoadLarge, read at call time.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.LineLoadLarge).ToString(projInfo.stringFormat);
            }

            /// <summary>
            /// Example: with projInfo.LineLoadLarge set to Units.LineLoad.KLF and Storage PLF,
            /// "2.5" is converted from KLF to PLF and returned boxed.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.LineLoadLarge, this.Storage);
                    }

                    else
                    {
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.LineLoadLarge, this.Storage);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Line load at the Small display scale, display unit from projInfo.LineLoadSmall.
        /// </summary>
        public class LineLoadSmallConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.LineLoad Storage;

            public LineLoadSmallConverter(ProjectInformation output, Units.LineLoad storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            /// <summary>
            /// Only the Small setting is consulted; LineLoadLarge has no effect on this converter.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.LineLoadSmall).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.LineLoadSmall, this.Storage);
                    }

                    else
                    {
                        // Falls back to the remembered text, or to 0 if nothing has parsed since
                        // this instance was built.
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.LineLoadSmall, this.Storage);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Moment at the Large display scale; storage is Units.Moment.KIPIN or KIPFT, and the
        /// display unit comes from projInfo.MomentLarge.
        /// </summary>
        public class MomentLargeConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.Moment Storage;

            public MomentLargeConverter(ProjectInformation output, Units.Moment storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Formats with projInfo.stringFormat, the one format shared by every converter
                // built from this project.
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(Storage, projInfo.MomentLarge).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        // Display unit first and Storage second, the reverse of Convert, so the
                        // typed number ends up in the storage unit.
                        return test.Convert( projInfo.MomentLarge, Storage);
                    }

                    else
                    {
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert( projInfo.MomentLarge, Storage);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Moment of inertia at the Large display scale, with Storage from Units.MomentofInertia
        /// (IN4 or FT4) and the display unit from projInfo.MomentOfInertiaLarge.
        /// </summary>
        public class MomentOfInertiaLargeConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.MomentofInertia Storage;

            public MomentOfInertiaLargeConverter(ProjectInformation output, Units.MomentofInertia storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Boxed values of other types, even a float, return null instead of being widened.
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.MomentOfInertiaLarge).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        // The value handed back to the binding is in Storage units, ready to be
                        // written to the source property.
                        return test.Convert(projInfo.MomentOfInertiaLarge, this.Storage);
                    }

                    else
                    {
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.MomentOfInertiaLarge, this.Storage);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Moment of inertia at the Small display scale, display unit from
        /// projInfo.MomentOfInertiaSmall.
        /// </summary>
        public class MomentOfInertiaSmallConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.MomentofInertia Storage;

            public MomentOfInertiaSmallConverter(ProjectInformation output,Units.MomentofInertia storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.MomentOfInertiaSmall).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.MomentOfInertiaSmall, this.Storage);
                    }

                    else
                    {
                        // Failed text is not remembered, so repeated bad input keeps returning the
                        // value of the last good text.
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.MomentOfInertiaSmall, this.Storage);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Moment at the Small display scale, display unit from projInfo.MomentSmall.
        /// </summary>
        public class MomentSmallConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.Moment Storage;

            public MomentSmallConverter(ProjectInformation output, Units.Moment storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.MomentSmall).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        // The raw text, not the converted number, is remembered, so the fallback
                        // redoes the conversion with whatever MomentSmall is at that moment.
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.MomentSmall, this.Storage);
                    }

                    else
                    {
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.MomentSmall, this.Storage);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Pressure at the Large display scale; the PSI and KSF instances differ only in Storage,
        /// and the display unit comes from projInfo.PressureLarge.
        /// </summary>
        public class PressureLargeConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.Pressure Storage;

            public PressureLargeConverter(ProjectInformation output, Units.Pressure storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Example: with Storage PSI and a source of 60.0, Convert(PSI, PressureLarge) runs
                // first and then ToString(stringFormat).
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.PressureLarge).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.PressureLarge, this.Storage);
                    }

                    else
                    {
                        // Also reached for an empty string, so clearing a pressure box sends back
                        // the last good value instead of nothing.
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.PressureLarge, this.Storage);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Pressure at the Small display scale, display unit from projInfo.PressureSmall.
        /// </summary>
        public class PressureSmallConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.Pressure Storage;

            public PressureSmallConverter(ProjectInformation output, Units.Pressure storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.PressureSmall).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        // Stored before returning, so the next failed parse has this text to fall
                        // back on.
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.PressureSmall, this.Storage);
                    }

                    else
                    {
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.PressureSmall, this.Storage);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Section modulus at the Large display scale, display unit from
        /// projInfo.SectionModulusLarge, with Storage set by InitializeConverters to IN3 or FT3.
        /// </summary>
        public class SectionModulusLargeConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.SectionModulus Storage;

            public SectionModulusLargeConverter(ProjectInformation output, Units.SectionModulus storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Gives null for anything that is not a boxed double; otherwise converts from
                // Storage to SectionModulusLarge, then formats.
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.SectionModulusLarge).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        return test.Convert(projInfo.SectionModulusLarge, this.Storage);
                    }

                    else
                    {
                        // Falls back to the last parsed text, or to 0 if none has parsed on this
                        // instance.
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.SectionModulusLarge, this.Storage);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Section modulus at the Small display scale, display unit from
        /// projInfo.SectionModulusSmall, Storage IN3 or FT3.
        /// </summary>
        public class SectionModulusSmallConverter : IValueConverter
        {
            #region FromInches
            private string lastConvertBackString;
            private ProjectInformation projInfo;
            private Units.SectionModulus Storage;

            public SectionModulusSmallConverter(ProjectInformation output, Units.SectionModulus storage)
            {
                this.projInfo = output;
                this.Storage = storage;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Nothing is cached, so each refresh reads the project's current unit and format.
                if (!(value is double))
                    return null;
                else
                    return ((double)value).Convert(this.Storage, projInfo.SectionModulusSmall).ToString(projInfo.stringFormat);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is string))
                    return null;
                else
                {
                    double test;
                    if (double.TryParse((string)value, out test))
                    {
                        lastConvertBackString = (string)value;
                        // Converted from SectionModulusSmall to Storage and returned boxed for the
                        // binding to write back.
                        return test.Convert(projInfo.SectionModulusSmall, this.Storage);
                    }

                    else
                    {
                        double.TryParse(lastConvertBackString, out test);
                        return test.Convert(projInfo.SectionModulusSmall, this.Storage);
                    }
                }
            }
            #endregion
        }

        #endregion
    }
}
