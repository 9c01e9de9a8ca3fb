using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.Helpers
{
    /// <summary>
    /// Engine Session Vehicle Initialization Helper
    /// </summary>
    public class EngineSessionVehicleInitializationHelper
    {
        /// <summary>
        /// Add a vehicle id to the list
        /// </summary>
        /// <param name="vehicleId">vehicleId</param>
        public void Add(int vehicleId)
        {
            // Duplicates are kept, and ids stay in the order they were added.
            m_VehicleIdList.Add(vehicleId);
        }

        /// <summary>
        /// Gets the vehicle ids
        /// </summary>
        /// <returns>vehicle ids</returns>
        public IEnumerable<int> GetVehicleIdList()
        {
            // This returns the live list, not a copy. Calling Add while a caller is still
            // enumerating it makes List throw.
            return m_VehicleIdList;
        }

        // to store vehicle ids - from analysis event
        private List<int> m_VehicleIdList = new List<int>();
    }
}
