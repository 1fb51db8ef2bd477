/*
 * Stores the id of a current entity of type T in a settings store and turns that id back into a
 * loaded entity. SettingBindingBase owns one reusable T bound to the default data provider, and it
 * drops the stored id when no row with that key exists. ActiveEntity<T> keeps its id in
 * TempSettings, and SelectedEntity<T> keeps it in AppUserSelections. Each closed generic type has
 * one private static instance, so all callers share the same entity object and setting name.
 * ActiveEntity also re-raises every TempSettings property change through its static
 * PropertyChanged event.
 */
using System.ComponentModel;
using System.Configuration;
using GalviDex.Base;

namespace GalviDex.Platform
{
    /// <summary>
    /// T needs a parameterless constructor because the base creates the entity itself.
    /// </summary>
    public class SettingBindingBase<T> : ISettingBound where T : WTDataBound, ISettingBound, new()
    {
        protected readonly WTSettings Set;
        protected readonly T Entity;

        protected SettingBindingBase(WTSettings set)
        {
            Set = set;

            Entity = new T();
            Entity.WTDP = WTDataProvider.GetDefaultInstance();
        }

        /// <summary>
        /// Reads the stored id under InternalSetting. For a stored 42, it writes 42 into Entity's
        /// key field and returns 42 only if Entity.Exists() then holds; otherwise it returns null.
        /// The key stays written even when the row is missing.
        /// </summary>
        protected int? GetValueIfEntityExistsOrNull()
        {
            int? val = this.Set.GetSetting<int?>(this.InternalSetting());
            if (!val.HasValue)
                return null;

            Entity.SetFieldOrPropertyValueByName(Entity.KeyName, val);
            if (!Entity.Exists())
                return null;

            return val;
        }

        /// <summary>
        /// Classes that implement ITempSettingBound, such as ActiveEntity, take the name from the
        /// entity's SettingName. Other classes, such as SelectedEntity, take it from the entity's
        /// SelectionName.
        /// </summary>
        protected string InternalSetting()
        {
            var selBoundEntity = Entity as IAppUserSelectionBound;
            if (!(this is ITempSettingBound))
                return selBoundEntity.SelectionName();

            return (Entity as ITempSettingBound).SettingName();
        }
    }

    public class ActiveEntity<T> : SettingBindingBase<T>, ITempSettingBound where T : WTDataBound, ITempSettingBound, new()
    {
        /// <summary>
        /// Created once per T on first use of the type; the constructor subscribes to TempSettings
        /// at that moment.
        /// </summary>
        private static readonly ActiveEntity<T> si = new ActiveEntity<T>();

        private ActiveEntity()
            : base(TempSettings.GetInstance())
        {
            // Forwards every property name, not just this setting's, and passes the singleton as
            // sender.
            TempSettings.GetInstance().PropertyChanged += (sender, args) => { OnPropertyChanged(this, args.PropertyName); };
        }


        public static event PropertyChangedEventHandler PropertyChanged;
        protected static void OnPropertyChanged(object sender, string propertyName)
        {
            PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// ID of the Selected entity
        /// or null if nothing is selected
        /// </summary>
        public static int? KeyValue
        {
            get { return si.GetValueIfEntityExistsOrNull(); }
            // Setting null stores null, after which the getter returns null.
            set { si.Set.SetSetting(SettingName, value); }
        }

        /// <summary>
        /// Gets the object with the current key value
        /// </summary>
        public static T Instance
        {
            // Refills the shared Entity on each read and returns that same object, so earlier
            // references also see the new data.
            get
            {
                if (!(KeyValue.HasValue))
                    return null;

                si.Entity.FillData();
                return si.Entity;
            }
        }

        /// <summary>
        /// Setting Identification
        /// </summary>
        public static string SettingName
        {
            get { return si.InternalSetting(); }
        }

        string ITempSettingBound.SettingName()
        {
            return SettingName;
        }
    }

    public class SelectedEntity<T> : SettingBindingBase<T>, IAppUserSelectionBound where T : WTDataBound, IAppUserSelectionBound, new()
    {
        /// <summary>
        /// One instance per T, bound to AppUserSelections.
        /// </summary>
        private static readonly SelectedEntity<T> si = new SelectedEntity<T>();

        private SelectedEntity()
            : base(AppUserSelections.GetInstance())
        {
        }

        /// <summary>
        /// ID of the Selected entity
        /// or null if nothing is selected
        /// </summary>
        public static int? KeyValue
        {
            get { return si.GetValueIfEntityExistsOrNull(); }
            set { si.Set.SetSetting(SelectionName, value); }
        }

        /// <summary>
        /// Gets the object with the current key value
        /// </summary>
        public static T Instance
        {
            get
            {
                if (!(KeyValue.HasValue))
                    return null;

                si.Entity.FillData();
                return si.Entity;
            }
        }

        /// <summary>
        /// Setting Identification
        /// </summary>
        public static string SelectionName
        {
            get { return si.InternalSetting(); }
        }

        string IAppUserSelectionBound.SelectionName()
        {
            return SelectionName;
        }
    }
}
