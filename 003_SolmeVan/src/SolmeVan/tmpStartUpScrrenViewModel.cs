/*
 * Presents a CulvertProject to the start-up screen as ready-to-bind values: clear span and height,
 * labels for design type, program mode and specification, a length unit and a list of vehicle
 * names. Assigning CulvertData goes through SetField, which rebuilds Vehicles and then raises
 * property-change notification. UpdateProject replaces the project and rebuilds Vehicles without
 * that wider notification. Every getter reads _culvertData through null-conditional access, so
 * with no project the string getters fall through to their final branch and the numeric ones
 * return null.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm;
using Evvivex;

namespace SolmeVan
{
    public class tmpStartUpScrrenViewModel : ViewModelBase
    {

        private CulvertProject _culvertData;
        public CulvertProject CulvertData
        {
            get { return _culvertData; }
            set { SetField(ref _culvertData, value); }
        }

        /// <summary>
        /// Returns early when the incoming project compares equal to the current one, so
        /// re-assigning the same project rebuilds nothing and raises nothing.
        /// </summary>
        void SetField(ref CulvertProject culvertData, CulvertProject value)
        {
            if (culvertData == value)
                return;
            culvertData = value;
            SetVehicles();
            RaisePropertiesChanged("");
        }

        /// <summary>
        /// Writes the field directly and skips SetField, so there is no equality check and no
        /// RaisePropertiesChanged call; only the Vehicles setter notifies.
        /// </summary>
        public void UpdateProject(CulvertProject culvert)
        {
            _culvertData = culvert;
            SetVehicles();
        }

        /// <summary>
        /// Collects the Name of each truck in AnalysisTrucks, in dictionary enumeration order, into
        /// a new list. Every path assigns a freshly built list, so Vehicles is never left null
        /// after this runs.
        /// </summary>
        private void SetVehicles()
        {
            List<string> vehicleList = new List<string>();

            // With no trucks, Vehicles is set to an empty list.
            if(_culvertData?.Trucks?.AnalysisTrucks == null) { Vehicles = vehicleList; return; }

            foreach (KeyValuePair<string, CTruck> kvp in _culvertData?.Trucks?.AnalysisTrucks)
            {
                vehicleList.Add(kvp.Value.Name);
            }

            Vehicles = vehicleList;
        }

        /// <summary>
        /// Gives the designer a blank project so the bindings have something to read; if its Trucks
        /// or AnalysisTrucks is null, Vehicles comes out empty.
        /// </summary>
        protected override void OnInitializeInDesignMode()
        {
            UpdateProject(new CulvertProject());
        }

        public float? ClearSpan
        {
            get { return this._culvertData?.ClearSpan; }
        }

        public float? ClearHeight
        {
            get { return this._culvertData?.ClearHeight; }
        }

        /// <summary>
        /// CulvertDesignType is tested first, and WallJointLocation decides only when the design
        /// type is none of the three listed. For example, a project that is neither three-sided nor
        /// vertical box with WallJointLocation None shows "Four Sided", with Other shows "Type II",
        /// and with any other value shows "Type I". A null project also ends as "Type I".
        /// </summary>
        public string DesignType
        {
            get
            {
                if (_culvertData?.CulvertDesignType == CulvertDesignTypes.Three_Sided)
                {
                    return "Three Sided";
                }
                else if (_culvertData?.CulvertDesignType == CulvertDesignTypes.Inverted_Three_Sided)
                {
                    return "Inverted Three Sided";
                }
                else if (_culvertData?.CulvertDesignType == CulvertDesignTypes.VerticalBox)
                {
                    return "Vertical Box";
                }
                else if (_culvertData?.WallJointLocation == WallJointLocations.None)
                {
                    return "Four Sided";
                }
                else if (_culvertData?.WallJointLocation == WallJointLocations.Other)
                {
                    return "Type II";
                }
                else
                {
                    return "Type I";
                }
            }
        }

        public string ProgramOperation
        {
            get
            {
                if (_culvertData?.ProgramOperation == ProgramOperationTypes.DesignMode)
                    return "Design Mode";
                else
                    return "Analysis Mode";
            }
        }

        /// <summary>
        /// Any value not matched above, and a null project, gives "LRFD 9th Edition".
        /// </summary>
        public string Specification
        {
            get
            {
                if (_culvertData?.Specification == SpecificationTypes.Standard)
                    return "Standard";
                else if (_culvertData?.Specification == SpecificationTypes.AREMA)
                    return "AREMA 2012";
                else if (_culvertData?.Specification == SpecificationTypes.AREMA2017)
                    return "AREMA 2017";
                else if (_culvertData?.Specification == SpecificationTypes.CSA_S6_06)
                    return "CSA-S6-06";
                else if (_culvertData?.Specification == SpecificationTypes.LRFD)
                    return "LRFD 5th Edition";
                else if (_culvertData?.Specification == SpecificationTypes.LRFD6thEdition)
                    return "LRFD 6th Edition";
                else if (_culvertData?.Specification == SpecificationTypes.LRFD2013Interims)
                    return "LRFD 6th Ed., with 2013 Int.";
                else if (_culvertData?.Specification == SpecificationTypes.LRFD7thEdition)
                    return "LRFD 7th Edition";
                else if (_culvertData?.Specification == SpecificationTypes.LRFD8thEdition)
                    return "LRFD 8th Edition";
                else
                    return "LRFD 9th Edition";
            }
        }

        /// <summary>
        /// Only UnitTypes.US gives "ft"; every other unit and a null project give "m".
        /// </summary>
        public string LengthUnitsBig
        {
            get
            {
                if (_culvertData?.Units == UnitTypes.US)
                    return "ft";
                else
                    return "m";
            }
        }

        private List<string> _vehicles;
        public List<string> Vehicles
        {
            get { return _vehicles; }
            // SetProperty stores the list and raises the Vehicles change notification.
            set { SetProperty(ref _vehicles, value, () => Vehicles); }
        }
    }
}
