/*
 * Holds a project's descriptive details, its calculation spec with the matching load-type and
 * limit-state lists, a number format, and 19 output-unit choices, and raises PropertyChanged on
 * changes so bound views can refresh. The output units are kept in one serializable UnitList. Each
 * unit has a string property that checks and stores the value and an enum property that forwards
 * to it. ChangeUnits applies a whole metric or US customary preset through the enum properties,
 * and ProjectUnits calls it when the unit system changes. The constructor must create OutputUnits
 * before applying the preset, and it sets Spec last, which fills the lists and picks the first
 * limit state.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using Renledex.Interfaces;

namespace Renledex
{
    /// <summary>
    /// Marked serializable so that a formatter honouring the attribute can write the whole object,
    /// including OutputUnits. The NonSerialized attribute on the PropertyChanged backing field
    /// keeps subscribers out of that data.
    /// </summary>
    [Serializable]
    public class ProjectInformation : Interfaces.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanged
    {
        #region Fields
        // Project Description
        private string _projectName = String.Empty;
        private string _task = String.Empty;
        private string _client = String.Empty;
        private string _jobNumber = String.Empty;
        private DateTime _projectDate;
        private string _description = String.Empty;
        //Auto Design
        private bool _autoDesign;
        // Units
        private Enums.Units _units;
        // Output Units
        [Serializable]
        private class UnitList {
            /// <summary>
            /// One unit per quantity kind and size: most kinds have a Small and a Large slot, and
            /// AreaPerLength has one, giving 19 fields. In this class they are written only by the
            /// *_Str setters and read by both the string and enum getters.
            /// </summary>
            public Units.Length _lengthSmall;
            public Units.Length _lengthLarge;
            public Units.AreaPerLength _areaPerLength;
            public Units.Area _areaSmall;
            public Units.Area _areaLarge;
            public Units.Density _densitySmall;
            public Units.Density _densityLarge;
            public Units.Force _forceSmall;
            public Units.Force _forceLarge;
            public Units.LineLoad _lineLoadSmall;
            public Units.LineLoad _lineLoadLarge;
            public Units.Moment _momentSmall;
            public Units.Moment _momentLarge;
            public Units.MomentofInertia _momentOfInertiaSmall;
            public Units.MomentofInertia _momentOfInertiaLarge;
            public Units.Pressure _pressureSmall;
            public Units.Pressure _pressureLarge;
            public Units.SectionModulus _sectionModulusSmall;
            public Units.SectionModulus _sectionModulusLarge;
        }
        //default
        private Enums.Spec _spec;
        
        /// <summary>
        /// Must exist before any output-unit property is read or written, since every one of them
        /// dereferences it. It is serialized with the object, so a restored instance keeps its
        /// chosen units.
        /// </summary>
        private UnitList OutputUnits;

        //string format

        private string _stringFormat;

        #endregion

        #region Properties   
        //default
        public Enums.Spec Spec
        {
            get
            {
                return _spec;
            }
            // The check reads the stored spec before the new value is assigned, so the lists are
            // filled only while the field still holds the enum's zero value, as it does when the
            // constructor makes its call.
            set
            { 
                //get load types for BELNETEC LRFD
                if (_spec == 0)
                {
                    // Assigned through the properties so that LoadTypes and LimitStates each raise
                    // their own notice.
                    LoadTypes=(new string[] { "DC","EH_atRest","EV_rigBur","ES","LL","LS","WA","DW" }.ToList());
                    LimitStates =(new string[] { "StrengthI","StrengthII","StrengthIII","StrengthIV","StrengthV" }.ToList());
                }
                // Runs on every set, replacing any earlier choice with the first entry (StrengthI
                // once the lists above are loaded). LimitStates must already hold at least one
                // item here, or the index throws.
                LimitState = LimitStates[0];
                _spec = value;
                NotifyPropertyChanged("Spec");
            }
        }
        //default limit state
        private string _limitState;
        /// <summary>
        /// Plain text, not checked against LimitStates. The setter raises its notice even when the
        /// value is unchanged.
        /// </summary>
        public string LimitState
        {
            get
            {
                return _limitState;
            }
            set
            {
                _limitState = value;
                NotifyPropertyChanged("LimitState");
            }
        }

        //default limit state
        private List<string> _limitStates;
        /// <summary>
        /// Only reassigning the list raises LimitStates. Adding or removing items in the existing
        /// list raises nothing, so listeners learn of in-place edits only when the list is
        /// replaced.
        /// </summary>
        public List<string> LimitStates
        {
            get
            {
                return _limitStates;
            }
            set
            {
                _limitStates = value;
                NotifyPropertyChanged("LimitStates");
            }
        }
        //default _loadTypes
        private List<string> _loadTypes;
        /// <summary>
        /// As with LimitStates, only replacing the list raises LoadTypes; changes made in place are
        /// silent.
        /// </summary>
        public List<string> LoadTypes
        {
            get
            {
                return _loadTypes;
            }
            set
            {
                _loadTypes = value;
                NotifyPropertyChanged("LoadTypes");
            }
        }
        //default displayed text of output
        public string stringFormat{
            get
            {
                return _stringFormat;
            }
            // Notifies on every set, without an equality check. Read as a .NET custom numeric
            // format, the constructor's default 0.0## keeps one to three decimals: 3.14159 gives
            // 3.142 and 7 gives 7.0.
            set {
                _stringFormat = value;
                NotifyPropertyChanged("stringFormat");
            }

        }

        //default file that object saves as
        //don't have to notify when this changes as it isn't a property that appears on GUI, instead it is saved with the object
        private string _fileName;



       // dirty and saved do not need notification as they aren't used in any bindings
        bool _dirty;
        bool _saved;

        // Properties
        public string Name
        {
            get
            {
                return _projectName;
            }
            // Like the Task, Client, JobNumber, Date and Description setters, this stores and
            // notifies only when the new value differs. Strings compare by content, so assigning
            // equal text raises nothing.
            set
            {
                if (value != _projectName)
                {
                    _projectName = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }
        public string Task
        {
            get
            {
                return _task;
            }
            set
            {
                if (value != _task)
                {
                    _task = value;
                    NotifyPropertyChanged("Task");
                }
            }
        }
        public string Client
        {
            get
            {
                return _client;
            }
            set
            {
                if (value != _client)
                {
                    _client = value;
                    NotifyPropertyChanged("Client");
                }
            }
        }
        public string JobNumber
        {
            get
            {
                return _jobNumber;
            }
            set
            {
                if (value != _jobNumber)
                {
                    _jobNumber = value;
                    NotifyPropertyChanged("JobNumber");
                }
            }
        }
        public DateTime Date
        {
            get
            {
                return _projectDate;
            }
            // DateTime equality includes the time of day, so a different time on the same date
            // still counts as a change and raises Date.
            set
            {
                if (value != _projectDate)
                {
                    _projectDate = value;
                    NotifyPropertyChanged("Date");
                }
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                String _description1 = value;

                if (_description1 != _description)
                {
                    _description = _description1;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        // Project Units
        public Enums.Units ProjectUnits
        {
            get
            {
                return _units;
            }
            // Only a different value reapplies the preset. ChangeUnits then overwrites all 19
            // output units, discarding any individual choices, and their notices are raised before
            // ProjectUnits. The constructor applies the US preset without setting _units, so this
            // field starts at the enum's default value.
            set
            {
                if (_units != value)
                {
                    _units = value;
                    ChangeUnits(value);
                    NotifyPropertyChanged("ProjectUnits");
                }
            }
        }

        //PROPERTIES FOR OUTPUT UNITS
        public String LengthLarge_Str
        {
            // The text is the enum member name, lowercased with the current culture; for example,
            // FT becomes ft and M becomes m.
            get
            {
                return OutputUnits._lengthLarge.ToString().ToLower();
            }
            set
            {
                // Enum.IsDefined with a string matches member names exactly, with case, so only
                // text such as FT is stored. Lowercase ft (which the getter returns) and digit
                // strings such as 0 are ignored without any notice. Every *_Str setter below
                // follows this rule.
                if (Enum.IsDefined(typeof(Units.Length), value))
                {
                    Units.Length _value =(Units.Length)Enum.Parse(typeof(Units.Length), value);
                    OutputUnits._lengthLarge = _value;
                    NotifyPropertyChanged("LengthLarge_Str");
                }
            }
        }
        public String LengthSmall_Str
        {
            get
            {
                // IN shows as in and MM as mm.
                return OutputUnits._lengthSmall.ToString().ToLower();
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.Length), value))
                {
                    Units.Length _value = (Units.Length)Enum.Parse(typeof(Units.Length), value);
                    OutputUnits._lengthSmall = _value;
                    NotifyPropertyChanged("LengthSmall_Str");
                }
            }
        }
        public String AreaPerLength_Str
        {
            get
            {
                // IN2PFT shows as in2pft and MM2PM as mm2pm.
                return OutputUnits._areaPerLength.ToString().ToLower();
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.AreaPerLength), value))
                {
                    Units.AreaPerLength _value = (Units.AreaPerLength)Enum.Parse(typeof(Units.AreaPerLength), value);
                    OutputUnits._areaPerLength = _value;
                    NotifyPropertyChanged("AreaPerLength_Str");
                }
            }
        }
        public String AreaSmall_Str
        {
            get
            {
                // IN2 shows as in2 and MM2 as mm2; AreaLarge works the same way with FT2 and M2.
                return OutputUnits._areaSmall.ToString().ToLower();
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.Area), value))
                {
                    Units.Area _value = (Units.Area)Enum.Parse(typeof(Units.Area), value);
                    OutputUnits._areaSmall = _value;
                    NotifyPropertyChanged("AreaSmall_Str");
                }
            }
        }
        public String AreaLarge_Str
        {
            get
            {
                return OutputUnits._areaLarge.ToString().ToLower();
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.Area), value))
                {
                    Units.Area _value = (Units.Area)Enum.Parse(typeof(Units.Area), value);
                    OutputUnits._areaLarge = _value;
                    NotifyPropertyChanged("AreaLarge_Str");
                }
            }
        }
        public String DensitySmall_Str
        {
            get
            {
                // PCF shows as pcf and KGPM3 as kgpm3; the metric preset uses KGPM3 for both
                // density slots.
                return OutputUnits._densitySmall.ToString().ToLower();
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.Density), value))
                {
                    Units.Density _value = (Units.Density)Enum.Parse(typeof(Units.Density), value);
                    OutputUnits._densitySmall = _value;
                    NotifyPropertyChanged("DensitySmall_Str");
                }
            }
        }
        public String DensityLarge_Str
        {
            get
            {
                return OutputUnits._densityLarge.ToString().ToLower();
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.Density), value))
                {
                    Units.Density _value = (Units.Density)Enum.Parse(typeof(Units.Density), value);
                    OutputUnits._densityLarge = _value;
                    NotifyPropertyChanged("DensityLarge_Str");
                }
            }
        }
        public String ForceSmall_Str
        {
            get
            {
                // US members are lowercased (LB gives lb, K gives k), while N and KN map to fixed
                // mixed-case text. Any other value throws.
                switch (OutputUnits._forceSmall)
                {
                    case Units.Force.LB:
                    case Units.Force.K:
                        return OutputUnits._forceSmall.ToString().ToLower();
                    case Units.Force.N:
                        return "N";
                    case Units.Force.KN:
                        return "kN";
                    default:
                        throw new Exception("No such unit");
                }
            }
            set
            {
                // Accepts LB, K, N or KN by exact name. The getter's kN text is therefore not
                // accepted back, while N is.
                if (Enum.IsDefined(typeof(Units.Force), value))
                {
                    Units.Force _value = (Units.Force)Enum.Parse(typeof(Units.Force), value);
                    OutputUnits._forceSmall = _value;
                    NotifyPropertyChanged("ForceSmall_Str");
                }
            }
        }
       
        public String ForceLarge_Str
        {
            get
            {
                // Same mapping as ForceSmall. The metric preset puts KN here, shown as kN, and the
                // US preset puts K here, shown as k.
                switch (OutputUnits._forceLarge)
                {
                    case Units.Force.LB:
                    case Units.Force.K:
                        return OutputUnits._forceLarge.ToString().ToLower();
                    case Units.Force.N:
                        return "N";
                    case Units.Force.KN:
                        return "kN";
                    default:
                        throw new Exception("No such unit");
                }
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.Force), value))
                {
                    Units.Force _value = (Units.Force)Enum.Parse(typeof(Units.Force), value);
                    OutputUnits._forceLarge = _value;
                    NotifyPropertyChanged("ForceLarge_Str");
                }
            }
        }

        public String LineLoadSmall_Str
        {
            get
            {
                // PLF and KLF lowercase to plf and klf, NPM and KNPM map to Npm and kNpm, and any
                // other value throws.
                switch (OutputUnits._lineLoadSmall)
                {
                    case Units.LineLoad.PLF:
                    case Units.LineLoad.KLF:
                        return OutputUnits._lineLoadSmall.ToString().ToLower();
                    case Units.LineLoad.NPM:
                        return "Npm";
                    case Units.LineLoad.KNPM:
                        return "kNpm";
                    default:
                        throw new Exception("No such unit");
                }
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.LineLoad), value))
                {
                    Units.LineLoad _value = (Units.LineLoad)Enum.Parse(typeof(Units.LineLoad), value);
                    OutputUnits._lineLoadSmall = _value;
                    NotifyPropertyChanged("LineLoadSmall_Str");
                }
            }
        }
        public String LineLoadLarge_Str
        {
            get
            {
                // Same mapping as LineLoadSmall. The presets put KLF or KNPM here.
                switch (OutputUnits._lineLoadLarge)
                {
                    case Units.LineLoad.PLF:
                    case Units.LineLoad.KLF:
                        return OutputUnits._lineLoadLarge.ToString().ToLower();
                    case Units.LineLoad.NPM:
                        return "Npm";
                    case Units.LineLoad.KNPM:
                        return "kNpm";
                    default:
                        throw new Exception("No such unit");
                }
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.LineLoad), value))
                {
                    Units.LineLoad _value = (Units.LineLoad)Enum.Parse(typeof(Units.LineLoad), value);
                    OutputUnits._lineLoadLarge = _value;
                    NotifyPropertyChanged("LineLoadLarge_Str");
                }
            }
        }
        public String MomentSmall_Str
        {
            get
            {
                // Each member maps to hyphenated text, for example KIPIN to kip-in. None of these
                // strings equals a member name, so no getter result can be passed back through the
                // setter. Any other value throws.
                switch (OutputUnits._momentSmall)
                {
                    case Units.Moment.LBIN:
                        return "lb-in";
                    case Units.Moment.LBFT:
                        return "lb-ft";
                    case Units.Moment.KIPIN:
                        return "kip-in";
                    case Units.Moment.KIPFT:
                        return "kip-ft";
                    case Units.Moment.NM:
                        return "N-m";
                    case Units.Moment.KNM:
                        return "kN-m";
                    default:
                        throw new Exception("No such unit");
                }
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.Moment), value))
                {
                    Units.Moment _value = (Units.Moment)Enum.Parse(typeof(Units.Moment), value);
                    OutputUnits._momentSmall = _value;
                    NotifyPropertyChanged("MomentSmall_Str");
                }
            }
        }
        public String MomentLarge_Str
        {
            get
            {
                // The US preset puts KIPFT here, shown as kip-ft; the metric preset puts KNM here,
                // shown as kN-m.
                switch (OutputUnits._momentLarge)
                {
                    case Units.Moment.LBIN:
                        return "lb-in";
                    case Units.Moment.LBFT:
                        return "lb-ft";
                    case Units.Moment.KIPIN:
                        return "kip-in";
                    case Units.Moment.KIPFT:
                        return "kip-ft";
                    case Units.Moment.NM:
                        return "N-m";
                    case Units.Moment.KNM:
                        return "kN-m";
                    default:
                        throw new Exception("No such unit");
                }
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.Moment), value))
                {
                    Units.Moment _value = (Units.Moment)Enum.Parse(typeof(Units.Moment), value);
                    OutputUnits._momentLarge = _value;
                    NotifyPropertyChanged("MomentLarge_Str");
                }
            }
        }
        public String MomentOfInertiaSmall_Str
        {
            get
            {
                // IN4 shows as in4 and MM4 as mm4; the large slot takes FT4 or M4 in the presets.
                return OutputUnits._momentOfInertiaSmall.ToString().ToLower();
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.MomentofInertia), value))
                {
                    Units.MomentofInertia _value = (Units.MomentofInertia)Enum.Parse(typeof(Units.MomentofInertia), value);
                    OutputUnits._momentOfInertiaSmall = _value;
                    NotifyPropertyChanged("MomentOfInertiaSmall_Str");
                }
            }
        }
        public String MomentOfInertiaLarge_Str
        {
            get
            {
                return OutputUnits._momentOfInertiaLarge.ToString().ToLower();
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.MomentofInertia), value))
                {
                    Units.MomentofInertia _value = (Units.MomentofInertia)Enum.Parse(typeof(Units.MomentofInertia), value);
                    OutputUnits._momentOfInertiaLarge = _value;
                    NotifyPropertyChanged("MomentOfInertiaLarge_Str");
                }
            }
        }
        public String PressureSmall_Str
        {
            get
            {
                // The four US members are lowercased (for example, KSI becomes ksi), KPA and MPA
                // map to kPa and MPa, and any other value throws.
                switch (OutputUnits._pressureSmall)
                {
                    case Units.Pressure.PSI:
                    case Units.Pressure.PSF:
                    case Units.Pressure.KSI:
                    case Units.Pressure.KSF:
                        return OutputUnits._pressureSmall.ToString().ToLower();
                    case Units.Pressure.KPA:
                        return "kPa";
                    case Units.Pressure.MPA:
                        return "MPa";
                    default:
                        throw new Exception("No such unit");
                }
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.Pressure), value))
                {
                    Units.Pressure _value = (Units.Pressure)Enum.Parse(typeof(Units.Pressure), value);
                    OutputUnits._pressureSmall = _value;
                    NotifyPropertyChanged("PressureSmall_Str");
                }
            }
        }
        public String PressureLarge_Str
        {
            get
            {
                // The metric preset stores MPA here as well as in PressureSmall, so both show MPa.
                // The US preset stores KSF, shown as ksf.
                switch (OutputUnits._pressureLarge)
                {
                    case Units.Pressure.PSI:
                    case Units.Pressure.PSF:
                    case Units.Pressure.KSI:
                    case Units.Pressure.KSF:
                        return OutputUnits._pressureLarge.ToString().ToLower();
                    case Units.Pressure.KPA:
                        return "kPa";
                    case Units.Pressure.MPA:
                        return "MPa";
                    default:
                        throw new Exception("No such unit");
                }
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.Pressure), value))
                {
                    Units.Pressure _value = (Units.Pressure)Enum.Parse(typeof(Units.Pressure), value);
                    OutputUnits._pressureLarge = _value;
                    NotifyPropertyChanged("PressureLarge_Str");
                }
            }
        }
        public String SectionModulusSmall_Str
        {
            get
            {
                // IN3 shows as in3 and MM3 as mm3.
                return OutputUnits._sectionModulusSmall.ToString().ToLower();
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.SectionModulus), value))
                {
                    Units.SectionModulus _value = (Units.SectionModulus)Enum.Parse(typeof(Units.SectionModulus), value);
                    OutputUnits._sectionModulusSmall = _value;
                    NotifyPropertyChanged("SectionModulusSmall_Str");
                }
            }
        }
        public String SectionModulusLarge_Str
        {
            get
            {
                // The presets put FT3 or M3 here, shown as ft3 or m3.
                return OutputUnits._sectionModulusLarge.ToString().ToLower();
            }
            set
            {
                if (Enum.IsDefined(typeof(Units.SectionModulus), value))
                {
                    Units.SectionModulus _value = (Units.SectionModulus)Enum.Parse(typeof(Units.SectionModulus), value);
                    OutputUnits._sectionModulusLarge = _value;
                    NotifyPropertyChanged("SectionModulusLarge_Str");
                }
            }
        }

        public Units.Length LengthLarge
        {
            get
            {
                // Returns the stored member itself, unlike LengthLarge_Str, which lowercases it.
                return OutputUnits._lengthLarge;

            }
            // Converts the value to its member name and goes through LengthLarge_Str, which stores
            // it and raises LengthLarge_Str; LengthLarge is raised afterwards. For example,
            // assigning Units.Length.M stores M and raises both notices. An undefined value
            // becomes digits and the string setter rejects it, yet LengthLarge is still raised.
            // Every enum unit property below follows this pattern.
            set
            {
                LengthLarge_Str = value.ToString();
                NotifyPropertyChanged("LengthLarge");
                
            }
        }
        public Units.Length LengthSmall
        {
            get
            {
                return OutputUnits._lengthSmall;
            }
            set
            {
                // Nothing is compared, so assigning the unit already stored still raises both
                // notices.
                LengthSmall_Str = value.ToString();
                NotifyPropertyChanged("LengthSmall");
            }
        }
        public Units.AreaPerLength AreaPerLength
        {
            get
            {
                return OutputUnits._areaPerLength;

            }
            set
            {
                // Goes through AreaPerLength_Str, the one unit without a small and large pair.
                AreaPerLength_Str = value.ToString();
                NotifyPropertyChanged("AreaPerLength");
            }
        }
        public Units.Area AreaSmall
        {
            get
            {
                return OutputUnits._areaSmall;

            }
            set
            {
                AreaSmall_Str = value.ToString();
                NotifyPropertyChanged("AreaSmall");

            }
        }
        public Units.Area AreaLarge
        {
            get
            {
                return OutputUnits._areaLarge;

            }
            set
            {
                AreaLarge_Str = value.ToString(); 
                NotifyPropertyChanged("AreaLarge");

            }
        }
        public Units.Density DensitySmall
        {
            get
            {
                return OutputUnits._densitySmall;

            }
            set
            {
                DensitySmall_Str = value.ToString();
                NotifyPropertyChanged("DensitySmall");

            }
        }
        public Units.Density DensityLarge
        {
            get
            {
                return OutputUnits._densityLarge;

            }
            set
            {
                DensityLarge_Str = value.ToString();
                NotifyPropertyChanged("DensityLarge");

            }
        }
        public Units.Force ForceSmall
        {
            get
            {
                return OutputUnits._forceSmall;

            }
            set
            {
                // Goes through ForceSmall_Str, whose getter throws for unmapped members, so only
                // LB, K, N or KN can be read back safely.
                ForceSmall_Str = value.ToString();
                NotifyPropertyChanged("ForceSmall");

            }
        }
        public Units.Force ForceLarge
        {
            get
            {
                return OutputUnits._forceLarge;

            }
            set
            {
                ForceLarge_Str = value.ToString();
                NotifyPropertyChanged("ForceLarge");

            }
        }
        public Units.LineLoad LineLoadSmall
        {
            get
            {
                return OutputUnits._lineLoadSmall;

            }
            set
            {
                LineLoadSmall_Str = value.ToString();
                NotifyPropertyChanged("LineLoadSmall");

            }
        }
        public Units.LineLoad LineLoadLarge
        {
            get
            {
                return OutputUnits._lineLoadLarge;

            }
            set
            {
                LineLoadLarge_Str = value.ToString();
                NotifyPropertyChanged("LineLoadLarge");

            }
        }
        public Units.Moment MomentSmall
        {
            get
            {
                return OutputUnits._momentSmall;

            }
            set
            {
                // Goes through MomentSmall_Str; what is stored is the member name, not the
                // hyphenated display text.
                MomentSmall_Str = value.ToString();
                NotifyPropertyChanged("MomentSmall");

            }
        }
        public Units.Moment MomentLarge
        {
            get
            {
                return OutputUnits._momentLarge;

            }
            set
            {
                MomentLarge_Str = value.ToString();
                NotifyPropertyChanged("MomentLarge");

            }
        }
        public Units.MomentofInertia MomentOfInertiaSmall
        {
            get
            {
                return OutputUnits._momentOfInertiaSmall;

            }
            set
            {
                MomentOfInertiaSmall_Str = value.ToString();
                NotifyPropertyChanged("MomentOfInertiaSmall");

            }
        }
        public Units.MomentofInertia MomentOfInertiaLarge
        {
            get
            {
                return OutputUnits._momentOfInertiaLarge;

            }
            set
            {
                MomentOfInertiaLarge_Str = value.ToString();
                NotifyPropertyChanged("MomentOfInertiaLarge");

            }
        }
        public Units.Pressure PressureSmall
        {
            get
            {
                return OutputUnits._pressureSmall;

            }
            set
            {
                // Goes through PressureSmall_Str before raising PressureSmall.
                PressureSmall_Str = value.ToString();
                NotifyPropertyChanged("PressureSmall");

            }
        }
        public Units.Pressure PressureLarge
        {
            get
            {
                return OutputUnits._pressureLarge;

            }
            set
            {
                PressureLarge_Str = value.ToString();
                NotifyPropertyChanged("PressureLarge");

            }
        }
        public Units.SectionModulus SectionModulusSmall
        {
            get
            {
                return OutputUnits._sectionModulusSmall;

            }
            set
            {
                SectionModulusSmall_Str = value.ToString();
                NotifyPropertyChanged("SectionModulusSmall");

            }
        }
        public Units.SectionModulus SectionModulusLarge
        {
            get
            {
                return OutputUnits._sectionModulusLarge;

            }
            set
            {
                SectionModulusLarge_Str = value.ToString();
                NotifyPropertyChanged("SectionModulusLarge");

            }
        }


        #endregion

        #region Constructors
        /// <summary>
        /// Name, Date and Description go through their setters. These raise notices only if someone
        /// is listening, and no one can be at this point.
        /// </summary>
        public ProjectInformation()
        {
            Name = "Project Name";
            Date = DateTime.Today;
            Description = "Sample Description";

            // Set units
            OutputUnits = new UnitList();
            // OutputUnits has to be created just above, because every assignment in ChangeUnits
            // writes through it. The _units field is not set here.
            ChangeUnits(Enums.Units.USCustomary);
            //set string format
            stringFormat = "0.0##";
            // Set last. Because _spec still holds its zero default, the Spec setter loads the
            // load-type and limit-state lists and sets LimitState to the first limit state.
            Spec = Enums.Spec.BELNETEC_LRFD_6th_2013Interim;

        }

        public string PropertyName { get; set; }

        #endregion

        #region INotifyPropertyChanged Implementation
        /// <summary>
        /// Keeps subscribers out of serialized data. After deserialization the event is null until
        /// handlers are attached again.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name. The null check turns it into a no-op when no
        /// handler is attached. It is virtual, so subclasses can override it.
        /// </summary>
        public virtual void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region INotifyPropertyChanged Extension
        public Interfaces.INotifyPropertyChanged notParent { get; set; }

        #endregion


        //Methods
        #region methods
        public void ChangeUnits(Enums.Units units)
        {

            // Any value other than Metric, including USCustomary, selects the US customary branch.
            // Each of the 19 assignments passes through an enum property and its string setter, so
            // one call raises 38 PropertyChanged notices, even for units that were already set.
            if (units == Enums.Units.Metric)
            {
                // Metric preset. Most kinds get different small and large units, but density uses
                // KGPM3 for both and pressure uses MPA for both.
                LengthSmall = Units.Length.MM;
                LengthLarge = Units.Length.M;
                AreaSmall = Units.Area.MM2;
                AreaLarge = Units.Area.M2;
                AreaPerLength = Units.AreaPerLength.MM2PM;
                DensitySmall = Units.Density.KGPM3;
                DensityLarge = Units.Density.KGPM3;
                ForceSmall = Units.Force.N;
                ForceLarge = Units.Force.KN;
                LineLoadSmall = Units.LineLoad.NPM;
                LineLoadLarge = Units.LineLoad.KNPM;
                MomentSmall = Units.Moment.NM;
                MomentLarge = Units.Moment.KNM;
                MomentOfInertiaSmall = Units.MomentofInertia.MM4;
                MomentOfInertiaLarge = Units.MomentofInertia.M4;
                PressureSmall = Units.Pressure.MPA;
                PressureLarge = Units.Pressure.MPA;
                SectionModulusSmall = Units.SectionModulus.MM3;
                SectionModulusLarge = Units.SectionModulus.M3;
            }
            else
            {
                // US customary preset. MomentSmall gets KIPIN rather than a pound-based unit, and
                // pressure uses KSI for the small slot and KSF for the large one.
                LengthSmall = Units.Length.IN;
                LengthLarge = Units.Length.FT;
                AreaSmall = Units.Area.IN2;
                AreaLarge = Units.Area.FT2;
                AreaPerLength = Units.AreaPerLength.IN2PFT;
                DensitySmall = Units.Density.PCF;
                DensityLarge = Units.Density.KCF;
                ForceSmall = Units.Force.LB;
                ForceLarge = Units.Force.K;
                LineLoadSmall = Units.LineLoad.PLF;
                LineLoadLarge = Units.LineLoad.KLF;
                MomentSmall = Units.Moment.KIPIN;
                MomentLarge = Units.Moment.KIPFT;
                MomentOfInertiaSmall = Units.MomentofInertia.IN4;
                MomentOfInertiaLarge = Units.MomentofInertia.FT4;
                PressureSmall = Units.Pressure.KSI;
                PressureLarge = Units.Pressure.KSF;
                SectionModulusSmall = Units.SectionModulus.IN3;
                SectionModulusLarge = Units.SectionModulus.FT3;
            }
        }


        #endregion

    }
}
