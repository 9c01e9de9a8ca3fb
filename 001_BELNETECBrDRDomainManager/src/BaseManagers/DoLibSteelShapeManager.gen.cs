using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Logger;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Pci.GeometryModel.SDP34;
using BELNETEC.BrDR.Pci.GeometryModelBuilders;
using BELNETEC.BrDR.Pci.GeometryModel.CGeometry;
using BELNETEC.BrDR.Pci.GeometryModel.SDP34.SDP;
using BELNETEC.BrDR.Pci.GeometryModelBuilders.SDP;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.DomainRepositoryMap;
using BELNETEC.BrDR.Domain;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using PLUSManaged;
using PLUSException;
using BELNETEC.BrDR.CommandEngine;
using BELNETEC.BrDR.Delegates.Idrc;
using BELNETEC.BrDR.Delegates.Repository;
using BELNETEC.BrDR.Delegates.Repository.Library;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Repository.General;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
   #region - DoLibSteelShapeManager class -
   /// <summary>
   /// This class is the base class for the DoLibSteelShapeManager singleton class.  It contains common code and methods.
   /// </summary>
   public abstract class DoLibSteelShapeManager : DoManagerBase
   {
      /// <summary>
      /// Holds one shared, non-persistent template per shape subclass, keyed by the requested type.
      /// It is filled lazily by GetTemplate.
      /// </summary>
      protected Dictionary<Type, DoLibSteelShape> m_TemplateMap = new Dictionary<Type, DoLibSteelShape>();

      /// <summary>
      /// This method retrieves a DoLibSteelShape class based on the passed in key.
      /// </summary>
      /// <returns>Found DoLibSteelShape or null</returns>
      public abstract DoLibSteelShape Retrieve(int iStlShapeId);

      /// <summary>
      /// This method retrieves a DoLibSteelShape class based on the passed in key.
      /// </summary>
      /// <returns>Found DoLibSteelShape or null</returns>
      public abstract DoLibSteelShape RetrieveByName(System.String sName);

      /// <summary>
      /// This method retrieves all DoLibSteelShape classes based on the passed in parameters.
      /// </summary>
      /// <returns>List of DoLibSteelShape</returns>
      public abstract IReadOnlyList<DoLibSteelShape> RetrieveAll();

      /// <summary>
      /// This method saves the passed in DoLibSteelShape class.
      /// </summary>
      /// <param name="doLibSteelShape">The DoLibSteelShape class instance to save.</param>
      /// <returns>Boolean indicating success or failure.</returns>
      public abstract Boolean Save(DoLibSteelShape doLibSteelShape);

      /// <summary>
      /// This method deletes the specified DoLibSteelShape class from the database.
      /// </summary>
      /// <param name="iStlShapeId">Key for the class to delete.</param>
      /// <returns>Boolean indicating success or failure</returns>
      public abstract Boolean Delete(int iStlShapeId);

      /// <summary>
      /// This method checks for unique name
      /// </summary>
      /// <param name="sName">Name to check</param>
      /// <returns>Boolean indicating success or failure.</returns>
      public abstract bool IsUniqueName(System.String sName);

      /// <summary>
      /// This method checks for unique name
      /// </summary>
      /// <param name="sName">Name to check</param>
      /// <param name="iStlShapeId">StlShapeId of the object</param>
      /// <returns>Boolean indicating success or failure.</returns>
      public abstract bool IsUniqueName(System.String sName, int iStlShapeId);

      /// <summary>
      /// This method makes a unique name
      /// </summary>
      /// <param name="sName">Name to check</param>
      /// <param name="doLibSteelShape">The DoLibSteelShape class to check for uniqueness</param>
      /// <returns>The new unique name.</returns>
      public abstract string FindUniqueName(String sName, DoLibSteelShape doLibSteelShape);

      /// <summary>
      /// This method makes a unique name
      /// </summary>
      /// <param name="shapeType">Type of shape to check.</param>
      /// <param name="sName">Name to check</param>
      /// <param name="doLibSteelShape">The DoLibSteelShape class to check for uniqueness</param>
      /// <returns>The new unique name.</returns>
      public string FindUniqueName(Int32 shapeType, String sName, DoLibSteelShape doLibSteelShape)
      {
         // The first candidate is the name as given, trimmed to maxLength if it is longer. The
         // same trimmed base is passed to MakeupName.
         String newName = sName;
         int count = 0;
         int maxLength = doLibSteelShape.Name.GetMaxLength();

         // A null sName throws here, and so does a null doLibSteelShape on the line above.
         if (sName.Length > maxLength)
            newName = sName = sName.Substring(0, maxLength);

         // The loop keeps going until a name is free, passing count 1, 2, 3 and so on to
         // MakeupName. It ends only once MakeupName gives a name not found among shapes of that
         // type.
         while (this.IsUniqueName(shapeType, newName, doLibSteelShape) == false)
         {
            count++;
            newName = MakeupName(sName, count, maxLength);
         }
         return newName;
      }

      /// <summary>
      /// This method checks for unique name
      /// </summary>
      /// <param name="shapeType">Type of shape to check.</param>
      /// <param name="sName">Name to check</param>
      /// <param name="doLibSteelShape">The DoLibSteelShape class to check for uniqueness</param>
      /// <returns>Boolean indicating success or failure.</returns>
      public Boolean IsUniqueName(Int32 shapeType, System.String sName, DoLibSteelShape doLibSteelShape)
      {
         // Checks only the library of the given shape type, so the same name may exist under
         // another type. An unknown type always counts as unique. doLibSteelShape is not read, so
         // a shape's own current name also counts as taken.
         switch(shapeType)
         {
            case PrChoiceListManager.StlShpTypeAngle:
               foreach(DoLibSteelAngleShapeView shape in BRIDGEWare.GetManager<DoLibSteelAngleShapeViewManager>().RetrieveAll())
               {
                  // The comparison ignores case, so "w10" and "W10" clash.
                  if(String.Compare(shape.Name.GetValue(), sName, true) == 0) {
                     return false;
                  }
               }
               break;
            case PrChoiceListManager.StlShpTypeChannel:
               foreach(DoLibSteelChannelShapeView shape in BRIDGEWare.GetManager<DoLibSteelChannelShapeViewManager>().RetrieveAll())
               {
                  if(String.Compare(shape.Name.GetValue(), sName, true) == 0) {
                     return false;
                  }
               }
               break;
            case PrChoiceListManager.StlShpTypeStructuralTee:
               foreach(DoLibSteelStructuralTeeShapeView shape in BRIDGEWare.GetManager<DoLibSteelStructuralTeeShapeViewManager>().RetrieveAll())
               {
                  if(String.Compare(shape.Name.GetValue(), sName, true) == 0) {
                     return false;
                  }
               }
               break;
            case PrChoiceListManager.StlShpTypeIShape:
               foreach(DoLibSteelIShapeView shape in BRIDGEWare.GetManager<DoLibSteelIShapeViewManager>().RetrieveAll())
               {
                  if(String.Compare(shape.Name.GetValue(), sName, true) == 0) {
                     return false;
                  }
               }
               break;
         }
         return true; // Success: The name is unique.
      }

      /// <summary>
      /// This method checks for unique name and year
      /// </summary>
      /// <param name="sName">Name to check</param>
      /// <param name="iYear">Year to check</param>
      /// <returns>Boolean indicating success or failure.</returns>
      public abstract bool IsUniqueNameAndYear(System.String sName, int iYear);

      /// <summary>
      /// This method checks for unique name and year
      /// </summary>
      /// <param name="sName">Name to check</param>
      /// <param name="iYear">Year to check</param>
      /// <param name="iStlShapeId">Id of the Steel Shape</param>
      /// <returns>Boolean indicating success or failure.</returns>
      public abstract bool IsUniqueNameAndYear(System.String sName, int iYear, int iStlShapeId);

      /// <summary>
      /// This method creates a new DoLibSteelShape class and initializes its base elements.
      /// </summary>
      /// <returns>The new DoLibSteelShape class instance</returns>
      public T Create<T>() where T : DoLibSteelShape
      {
         // Check if user has privileges to create the class
         if (!SysSecurity.CanCreate(SysSecurity.CAN_LIBRARY))
         {
            // A refused privilege returns null before any cache or object is built.
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.CAN_LIBRARY) + " create privilege for DoLibSteelShape");
            return null;
         }

         if (!PreCreate())
            return null;

         // Create an empty cache of the appropriate type to hold db schema free payload(s)
         AbwLibStlShapePayloadCache emptyCache = new AbwLibStlShapePayloadCache();

         if (!PostCreatePayloadCache(emptyCache))
            return null;

         DoLibSteelShape newDomainRecord = null;
         // Sub class factory
         if (typeof(T) == typeof(DoLibSteelAngleShape))
         {
            newDomainRecord = new DoLibSteelAngleShape();
         }
         else if (typeof(T) == typeof(DoLibSteelChannelShape))
         {
            newDomainRecord = new DoLibSteelChannelShape();
         }
         else if (typeof(T) == typeof(DoLibSteelIShape))
         {
            newDomainRecord = new DoLibSteelIShape();
         }
         else if (typeof(T) == typeof(DoLibSteelStructuralTeeShape))
         {
            newDomainRecord = new DoLibSteelStructuralTeeShape();
         }
         else
         {
            SysError.Add("Unable to create new subtype class " + typeof(T).Name + " in DoLibStlShapeManager");
            return null;
         }

         IDoDataControlObject dataRecordMethods = (IDoDataControlObject)newDomainRecord;

         if (!dataRecordMethods.CreateNew(emptyCache, emptyCache.LibStlShapePayloadRecord.Current))
         {
            SysError.Add("Failed to create new DoLibSteelShape class in DoLibSteelShapeManager!");
            return null;
         }

         // External reference service
         DoExternalReferenceService extRefService = new DoExternalReferenceService();
         dataRecordMethods.SetExternalReferenceService(extRefService);

         DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();

         // Populate map that maps domain to payload
         dataRecordMethods.PopulateDomainPayloadMap(domainPayloadMap);

         // Create internal relationships
         dataRecordMethods.CreateInternalRelationships(domainPayloadMap);

         if (!dataRecordMethods.PostCreateNewEarly())
         {
            SysError.Add("Failed to post create new early DoLibSteelShape class in DoLibSteelShapeManager");
            return null;
         }

         // Defaults are set on the concrete subclass between the early and late post-create steps.
         newDomainRecord.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

         if (!dataRecordMethods.PostCreateNewLate())
         {
            SysError.Add("Failed to post create new late DoLibSteelShape class in DoLibSteelShapeManager");
            return null;
         }

         if (!PostCreate(newDomainRecord))
            return null;

         // T always matches the runtime type built above, so this cast does not yield null.
         return newDomainRecord as T;
      }

      /// <summary>
      /// This method gets a template for the speficied type.
      /// </summary>
      /// <typeparam name="T">The type of sub-shape to get.</typeparam>
      /// <returns></returns>
      public T GetTemplate<T>() where T : DoLibSteelShape
      {
         // Later calls return the same cached instance, so changes a caller makes to it are seen
         // by every other caller of this manager.
         if (m_TemplateMap.ContainsKey(typeof(T)))
            return (T)m_TemplateMap[typeof(T)];

         DoLibSteelShape newDomainRecord = null;

         // Sub class factory
         if (typeof(T) == typeof(DoLibSteelAngleShape))
         {
            newDomainRecord = new DoLibSteelAngleShape();
         }
         else if (typeof(T) == typeof(DoLibSteelChannelShape))
         {
            newDomainRecord = new DoLibSteelChannelShape();
         }
         else if (typeof(T) == typeof(DoLibSteelIShape))
         {
            newDomainRecord = new DoLibSteelIShape();
         }
         else if (typeof(T) == typeof(DoLibSteelStructuralTeeShape))
         {
            newDomainRecord = new DoLibSteelStructuralTeeShape();
         }
         else
         {
            SysError.Add("Unable to get new subtype template class [" + typeof(T).Name + "] of the DoLibSteelShape class.");
            return null;
         }

         // The template goes into the map before CreateNonPersistent runs, so a failure there
         // still leaves the entry cached for later calls.
         m_TemplateMap.Add(typeof(T), newDomainRecord);
         ((IDoDataControlObject)newDomainRecord).CreateNonPersistent();

         return (T)newDomainRecord;
      }

      /// <summary>
      /// This method creates a DoLibSteelShape class from the passed in data.
      /// </summary>
      /// <param name="payloadCache">The data that defines the record.</param>
      /// <returns>The new DoLibSteelShape class.</returns>
      protected DoLibSteelShape CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
      {
         AbwLibStlShapePayloadRecord payloadRecord = ((AbwLibStlShapePayloadCache)payloadCache).LibStlShapePayloadRecord;
         AbwLibStlShapePayload current = payloadRecord.Current;

         // The stored shape type code picks the subclass. An unknown code logs an error and
         // returns null, leaving no record.
         Type typeSub = null;
         if (current.LibStlShapeType == PrChoiceListManager.StlShpTypeAngle)
         {
            typeSub = typeof(DoLibSteelAngleShape);
         }
         else if (current.LibStlShapeType == PrChoiceListManager.StlShpTypeChannel)
         {
            typeSub = typeof(DoLibSteelChannelShape);
         }
         else if (current.LibStlShapeType == PrChoiceListManager.StlShpTypeIShape)
         {
            typeSub = typeof(DoLibSteelIShape);
         }
         else if (current.LibStlShapeType == PrChoiceListManager.StlShpTypeStructuralTee)
         {
            typeSub = typeof(DoLibSteelStructuralTeeShape);
         }
         else
         {
            SysError.Add("Unable to create new subtype class [" + current.LibStlShapeType + "] of the DoLibSteelShape class.");
            return null;
         }

         // typeSub can only hold one of the four types set above, so this else branch cannot run.
         DoLibSteelShape newDomainRecord = null;
         if (typeSub == typeof(DoLibSteelAngleShape))
         {
            newDomainRecord = new DoLibSteelAngleShape();
         }
         else if (typeSub == typeof(DoLibSteelChannelShape))
         {
            newDomainRecord = new DoLibSteelChannelShape();
         }
         else if (typeSub == typeof(DoLibSteelIShape))
         {
            newDomainRecord = new DoLibSteelIShape();
         }
         else if (typeSub == typeof(DoLibSteelStructuralTeeShape))
         {
            newDomainRecord = new DoLibSteelStructuralTeeShape();
         }
         else
         {
            SysError.Add("Unable to create new subtype class [" + typeSub.Name + "] of the DoLibSteelShape class.");
            return null;
         }

         // This assignment needs no cast, unlike the other managers, which shows DoLibSteelShape
         // itself implements IDoDataControlObject.
         IDoDataControlObject dataRecordMethods = newDomainRecord;

         if (!dataRecordMethods.Create(payloadCache, payloadRecord.Current))
         {
            SysError.Add("Failed to create DoLibSteelShape in DoLibSteelShapeManager!");
            return null;
         }

         // External reference service
         DoExternalReferenceService extRefService = new DoExternalReferenceService();
         dataRecordMethods.SetExternalReferenceService(extRefService);

         DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();

         // Populate map that maps domain to payload
         dataRecordMethods.PopulateDomainPayloadMap(domainPayloadMap);

         // Create internal relationships
         dataRecordMethods.CreateInternalRelationships(domainPayloadMap);

         return newDomainRecord;
      }
   }
   #endregion SubClass: DoLibSteelShapeManager 
}
