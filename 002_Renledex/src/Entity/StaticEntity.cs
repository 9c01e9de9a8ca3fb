using Renledex.Interfaces;
using INotifyPropertyChanged = System.ComponentModel.INotifyPropertyChanged;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Renledex.Entity
{
   [Serializable()]
   public class StaticEntity : INotifyPropertyChanged, IRenledexRead<StaticEntity>, IRenledexWrite
   {
      #region External Notify System
      /// <summary>
      /// Public and settable directly. Writing it here skips the replay of queued names that the
      /// PausePropertyChanged setter performs.
      /// </summary>
      public bool pauseNotify = false;
      /// <summary>
      /// Names waiting while paused, in the order they were first queued. A name already queued is
      /// not added again, so each is raised once on resume.
      /// </summary>
      Queue<string> properties = new Queue<string>();
      /// <summary>
      /// Subscribers are left out of serialization, so a deserialized entity starts with no
      /// listeners.
      /// </summary>
      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;
      /// <summary>
      /// When not paused and at least one subscriber exists, raises the name and then recurses into
      /// each dependent name, depth first. If Area depends on Width and Cost depends on Area,
      /// raising Width raises Width, then Area, then Cost. With no subscribers nothing is raised
      /// and no dependents are visited.
      /// </summary>
      public void NotifyPropertyChanged(string property)
      {
         if (PausePropertyChanged)
         {
            if (!properties.Contains(property))
            {
               properties.Enqueue(property);
            }
         }
         else
         {
            if (PropertyChanged != null)
            {
               PropertyChanged(this, new PropertyChangedEventArgs(property));
               // By the INotifyPropertyChanged convention a null name stands for every property,
               // so no dependents are looked up for it.
               if (property != null)
               {
                  // The map is built the first time a name is raised with subscribers present,
                  // unless ReadData_V1_0_0_0 has already loaded one.
                  if (m_DependentAttributes == null)
                  {
                     SetupDependentAttributes();
                  }
                  if (m_DependentAttributes.ContainsKey(property))
                  {
                     foreach (string str in m_DependentAttributes[property])
                     {
                        NotifyPropertyChanged(str);
                     }
                  }
               }
            }
         }
      }

      bool selected;

      #region SetField
      /// <summary>
      /// Moves propEvent from the old value to the new one when either implements
      /// INotifyPropertyChanged, so the handler follows whichever child is currently held. Returns
      /// false and raises nothing when EqualityComparer&lt;T&gt;.Default finds the values equal.
      /// </summary>
      protected bool SetField<T>(ref T field, T value, Action<object, PropertyChangedEventArgs> propEvent, [CallerMemberName] string propertyName = null)
      {
         if (EqualityComparer<T>.Default.Equals(field, value)) return false;
         if (propEvent != null)
         {
            if (field is INotifyPropertyChanged && field != null) (field as INotifyPropertyChanged).PropertyChanged -= new PropertyChangedEventHandler(propEvent);
            if (value is INotifyPropertyChanged && value != null) (value as INotifyPropertyChanged).PropertyChanged += new PropertyChangedEventHandler(propEvent);
         }
         // Stored before notifying so that handlers reading the property see the new value.
         field = value;
         NotifyPropertyChanged(propertyName);
         return true;
      }
      /// <summary>
      /// Same pattern for collections. Here the handler is removed from the new value before it is
      /// added, so assigning a collection that already carries it leaves a single subscription.
      /// </summary>
      protected bool SetField<T>(ref T field, T value,  Action<object, NotifyCollectionChangedEventArgs> propEvent, [CallerMemberName] string propertyName = null)
      {
         if (EqualityComparer<T>.Default.Equals(field, value)) return false;
         if (propEvent != null)
         {
            if (field is INotifyCollectionChanged && field != null) (field as INotifyCollectionChanged).CollectionChanged -= new NotifyCollectionChangedEventHandler(propEvent);
            if (value is INotifyCollectionChanged && value != null)
            {
               (value as INotifyCollectionChanged).CollectionChanged -= new NotifyCollectionChangedEventHandler(propEvent);
               (value as INotifyCollectionChanged).CollectionChanged += new NotifyCollectionChangedEventHandler(propEvent);

            }
         }
         field = value;
         NotifyPropertyChanged(propertyName);
         return true;
      }
      /// <summary>
      /// Plain form with no handler wiring: equal values return false and the name is raised only
      /// on a real change.
      /// </summary>
      protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
      {
         if (EqualityComparer<T>.Default.Equals(field, value)) return false;
         field = value;
         NotifyPropertyChanged(propertyName);
         return true;
      }
      /// <summary>
      /// The visited set compares by reference, so two distinct objects that are Equal are both
      /// walked. The root itself is never added to the set.
      /// </summary>
      public void EstablishNotifyParents()
      {
         EstablishLinks(this, new Dictionary<INotifyPropertyChanged, INotifyPropertyChanged>(new ReferenceEqualityComparer()));
      }
      private void EstablishLinks(INotifyPropertyChanged prop, Dictionary<INotifyPropertyChanged, INotifyPropertyChanged> visited)
      {
         var props = prop
                     .GetType()
                     .GetProperties();

         foreach (PropertyInfo pi in props)
         {
            // Only read-write properties are touched, because each value found is written back
            // through its setter. Indexers are skipped because GetValue is called without index
            // arguments.
            if (pi.CanRead && pi.CanWrite && pi.GetIndexParameters().Count() == 0)
            {
               var obj = pi.GetValue(prop, null);
               if (obj != null)
               {
                  var objType = obj.GetType();
                  // Every generic value ends at the continue below. Only ObservableCollection<T>
                  // values are rewired; other generic types are neither reassigned nor walked.
                  if (objType.IsGenericType)
                  {
                     if (objType.GetGenericTypeDefinition() == typeof(ObservableCollection<>))
                     {
                        var col = obj as IEnumerable;
                        {
                            var remove = objType.GetMethod("RemoveAt");
                            var add = objType.GetMethod("Add");
                            var clear = objType.GetMethod("Clear");

                            // Assigning null and then the same collection makes a SetField-based
                            // setter see two real changes, so it detaches and reattaches its
                            // collection handler and raises the property twice.
                            pi.SetValue(prop,null);
                            pi.SetValue(prop, obj);
                            // Items are copied out first because the collection cannot be cleared
                            // or refilled while it is being enumerated.
                            List<object> list = new List<object>();
                            foreach (var item in col)
                            {
                               list.Add(item);
                            }
                            // Clear raises a Reset, then each Add raises an Add event for one
                            // item, in the original order. A CollectionChanged handler therefore
                            // receives every item as if it were newly inserted.
                            clear.Invoke(obj,null);
                            foreach (var item in list)
                            {
                               if (item is INotifyPropertyChanged)
                               {
                                  // Each item is walked before it is added back, so its own links
                                  // are in place when the Add event reaches a handler. Items are
                                  // not recorded in visited.
                                  EstablishLinks(item as INotifyPropertyChanged, visited);
                               }

                                     add.Invoke(obj, new object[] { item } );

                            }
                        }
                     }
                     continue;
                  }
                  else if (obj is INotifyPropertyChanged)
                  {
                     // The visited map stops a cycle of parent and child properties from recursing
                     // forever. An object reached by two paths is walked once but reassigned on
                     // each path.
                     if (!visited.ContainsKey(obj as INotifyPropertyChanged))
                     {
                        visited.Add(obj as INotifyPropertyChanged, obj as INotifyPropertyChanged);
                        EstablishLinks(obj as INotifyPropertyChanged, visited);
                     }


                     // Null followed by the same object makes a SetField-based setter move its
                     // handler off the child and back on.
                     pi.SetValue(prop, null);
                     pi.SetValue(prop, obj);
                  }
               }
            }
         }
      }
      #endregion
      #endregion

      #region Dependencies
      internal Dictionary<string, IEnumerable<string>> m_DependentAttributes;
      #endregion

      public StaticEntity()
      {
      }

      #region Attributes
      private string id = string.Empty;
      public string ID
      {
         get { return id; }
         set { SetField(ref id, value); }
      }

      private string label = string.Empty;
      public string Label
      {
         get { return label; }
         set { SetField(ref label, value); }
      }

      public bool Selected
      {
         get { return selected; }
         set { SetField(ref selected, value); }
      }

      /// <summary>
      /// Resumes notification but drops every queued name without raising it, unlike setting
      /// PausePropertyChanged to false, which raises them.
      /// </summary>
      public void UnpauseAndClearPropertyChanged()
      {
         this.pauseNotify = false;
         properties.Clear();
      }
      #endregion

      #region External Notify System
      public bool PausePropertyChanged
      {
         get { return pauseNotify; }
         set
         {
            // The flag is set before draining, so each dequeued name goes straight to the event
            // instead of back into the queue.
            pauseNotify = value;
            if (!pauseNotify)
            {
               // Example: pause, set ID twice, then set Label. This queues ID and Label, and
               // unpausing raises ID and then Label, once each.
               while (properties.Count > 0)
               {
                  NotifyPropertyChanged(properties.Dequeue());
               }
            }
         }
      }
      #endregion

      #region Binary File Access Methods
      /// <summary>
      /// Expects a leading boolean. When it is false the result is a new default entity, not null.
      /// When true, the new entity is filled, or an earlier instance with the same reference id is
      /// returned in its place.
      /// </summary>
      public static StaticEntity Read(ref BinaryReader reader, ref Dictionary<int, object> references, bool checkReferences = true)
      {
         bool exists = reader.ReadBoolean();
         StaticEntity obj = new StaticEntity();
         if (exists)
         {
            obj = obj.ReadFile(ref reader, ref references, checkReferences);
         }
         return obj;
      }

      public StaticEntity ReadFile(ref BinaryReader reader, ref Dictionary<int, object> references, bool checkReferences = true)
      {
         // With checkReferences off, the id stays -1. The non-short-circuit & still calls
         // ContainsKey but its result is ignored, so the entity is always read in full.
         int reference = -1;
         if (checkReferences)
         {
            reference = reader.ReadInt32();
         }
         if (references.ContainsKey(reference) & checkReferences)
         {
            return (StaticEntity)references[reference];
         }
         else
         {
            if (checkReferences)
            {
               // Registered before its data is read, so anything later in the stream that refers
               // back to this id receives this instance.
               references.Add(reference, this);
            }

            string name = reader.ReadString();    // Currently Not Used
            string version = reader.ReadString();
            if (version == "1.0.0.0")
            {
               ReadData_V1_0_0_0(ref reader, ref references, checkReferences);
            }
            else
            {
               ReadData_V1_1_0_0(ref reader, ref references, checkReferences);
            }
            return this;
         }
      }

      /// <summary>
      /// Assigns the fields directly, so no PropertyChanged is raised while loading.
      /// </summary>
      private void ReadData_V1_0_0_0(ref BinaryReader reader, ref Dictionary<int, object> references, bool checkReferences = true)
      {
         id = reader.ReadString();
         label = reader.ReadString();
         selected = reader.ReadBoolean();

         // The dependency map carries its own reference id. A map already read is shared by
         // reference; otherwise it is read as a key count, and for each key a name count and the
         // names. Example: 1, Width, 1, Area gives Width mapped to Area.
         int reference = -1;
         if (checkReferences)
         {
            reference = reader.ReadInt32();
         }
         if (references.ContainsKey(reference) & checkReferences)
         {
            m_DependentAttributes = (Dictionary < string, IEnumerable < string >> )references[reference];
         }
         else
         {
            m_DependentAttributes = new Dictionary<string, IEnumerable<string>>();
            if (checkReferences)
            {
               references.Add(reference, m_DependentAttributes);
            }
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
               string key = reader.ReadString();
               var values = new List<string>();
               int count2 = reader.ReadInt32();
               for (int k = 0; k < count2; ++k)
               {
                  values.Add(reader.ReadString());
               }
               m_DependentAttributes.Add(key, values);
            }
         }
      }

      /// <summary>
      /// Reads id, label and selected only. The dependency map stays null and is built from
      /// attributes on first use.
      /// </summary>
      private void ReadData_V1_1_0_0(ref BinaryReader reader, ref Dictionary<int, object> references, bool checkReferences = true)
      {
         id = reader.ReadString();
         label = reader.ReadString();
         selected = reader.ReadBoolean();
      }

      /// <summary>
      /// An entity already in references is written as its id and nothing else. Otherwise it takes
      /// the next id, equal to references.Count, and writes that id, then the type name, assembly
      /// version, id, label and selected. Starting from an empty dictionary, writing A, B, then A
      /// emits full records with ids 0 and 1, then just 0.
      /// </summary>
      public void WriteFile(ref RenledexWriter writer, ref Dictionary<object, int> references, bool checkReferences = true)
      {
         if (references.ContainsKey(this) & checkReferences)
         {
            writer.Write(references[this]);
         }
         else
         {
            if (checkReferences)
            {
               int reference = references.Count;
               references.Add(this, reference);
               writer.Write(reference);
            }

            // typeof rather than GetType, so a subclass still writes the StaticEntity name.
            System.Type t = typeof(StaticEntity);

            writer.Write(t.FullName);
            writer.Write(t.Assembly.GetName().Version.ToString());
            writer.Write(id);
            writer.Write(label);
            writer.Write(selected);
         }
      }

      /// <summary>
      /// Maps each property name to the properties that declare DependsOn it; for example,
      /// [DependsOn("Width")] on Area gives "Width" mapped to Area. This also makes sure a queue of
      /// pending names exists, keeping any names already queued.
      /// </summary>
      private void SetupDependentAttributes()
      {
         properties = properties ?? new Queue<string>();

         // Uses the runtime type and inherited DependsOn attributes, so properties declared in
         // derived classes contribute too. Duplicate names are not filtered out.
         m_DependentAttributes = new Dictionary<string, IEnumerable<string>>();
         foreach (var property in this.GetType().GetProperties())
         {
            var name = property.Name;

            foreach (DependsOnAttribute a in (DependsOnAttribute[])property.GetCustomAttributes(typeof(DependsOnAttribute), true))
            {
               foreach (var dep in a.DependsOnPropertyNames)
               {
                  if (!m_DependentAttributes.ContainsKey(dep))
                  {
                     m_DependentAttributes[dep] = new List<string>();
                  }
                  (m_DependentAttributes[dep] as List<string>).Add(name);
               }
            }
         }
      }
      #endregion

   }
}
