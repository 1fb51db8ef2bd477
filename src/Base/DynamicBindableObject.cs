/*
 * A property bag that keeps its values in one private dictionary and exposes them three ways:
 * dynamic member access, the string indexer, and the component-model descriptors returned by
 * GetProperties. Writing through the dynamic setter, the indexer or a descriptor's SetValue raises
 * PropertyChanged with the key name, while ResetValue removes the key and raises nothing.
 * GetProperties builds one descriptor per key present when it is called, so a binding sees only
 * keys already set. A descriptor's type comes from CustomDataPropertyDescriptors when that holds
 * the key, otherwise object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using GalviDex.WTPlugins;

namespace GalviDex.Base
{
    public class DynamicBindableObject : DynamicObject, ICustomTypeDescriptor, INotifyPropertyChanged, IDictionaryItems<string, object>
    {
        /// <summary>
        /// Reads and writes go through the owning object's indexer by Name, so the component passed
        /// in must be a DynamicBindableObject.
        /// </summary>
        private class BindableObjectPropertyDescriptor : PropertyDescriptor
        {
            private readonly Type _propertyType;
            
            public BindableObjectPropertyDescriptor(string name, Type propertyType = null) : base(name, null)
            {
                _propertyType = propertyType;
            }

            public override bool CanResetValue(object component)
            {
                return true;
            }

            public override Type ComponentType
            {
                get { return typeof (DynamicBindableObject); }
            }

            public override object GetValue(object component)
            {
                // The indexer reads the dictionary directly, so a key removed by ResetValue makes
                // this throw KeyNotFoundException.
                return ((DynamicBindableObject) component)[Name];
            }

            public override bool IsReadOnly
            {
                get { return false; }
            }

            public override Type PropertyType
            {
                get { return _propertyType ?? typeof(object); }
            }

            public override void ResetValue(object component)
            {
                ((DynamicBindableObject) component).properties.Remove(Name);
            }

            public override void SetValue(object component, object value)
            {
                ((DynamicBindableObject) component)[Name] = value;
            }

            public override bool ShouldSerializeValue(object component)
            {
                // True only while the key is in the dictionary, so after ResetValue this reports
                // false.
                return ((DynamicBindableObject) component).properties.ContainsKey(Name);
            }
        }

        /// <summary>
        /// May be null; it is read only by GetProperties, and only to pick each descriptor's
        /// PropertyType.
        /// </summary>
        public Dictionary<string, ICustomDataPropertyDescriptor> CustomDataPropertyDescriptors;
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // An unset member throws KeyNotFoundException from the dictionary rather than
            // returning false.
            result = properties[binder.Name];
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            // Adds or overwrites the value, and the event fires even when the new value equals the
            // old one.
            properties[binder.Name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(binder.Name));
            return true;
        }

        public object this[string name]
        {
            get { return properties[name]; }
            set
            {
                properties[name] = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// These ICustomTypeDescriptor members report no attributes, events, converter, editor or
        /// defaults, so only the property members carry data.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return AttributeCollection.Empty;
        }

        public string GetClassName()
        {
            return null;
        }

        public string GetComponentName()
        {
            return null;
        }

        public TypeConverter GetConverter()
        {
            return null;
        }

        public EventDescriptor GetDefaultEvent()
        {
            return null;
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public object GetEditor(Type editorBaseType)
        {
            return null;
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return EventDescriptorCollection.Empty;
        }

        public EventDescriptorCollection GetEvents()
        {
            return EventDescriptorCollection.Empty;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attributes argument is ignored. For example, with keys "A" and "B" and
            // CustomDataPropertyDescriptors holding only "A", "A" gets that descriptor's
            // PropertyType and "B" gets object.
            var propertyDescriptors =
                (from property in properties select new BindableObjectPropertyDescriptor(property.Key, CustomDataPropertyDescriptors != null && CustomDataPropertyDescriptors.ContainsKey(property.Key) ? CustomDataPropertyDescriptors[property.Key].PropertyType : null)).Cast<PropertyDescriptor>()
                .ToArray();
            var pdc = new PropertyDescriptorCollection(propertyDescriptors);
            return pdc;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        /// <summary>
        /// Returning this makes every descriptor receive this object as its component.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
    }
}
