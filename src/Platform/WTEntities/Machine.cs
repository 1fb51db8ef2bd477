using System;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// A machine type (table Machines) with the flags telling whether it is offered for tools and
    /// for tool lists.
    /// </summary>
    [DBTable("Machines", "ID", KeyName = "Nr")]
    [EntityContext(EntityContext.Machine)]
    public class MachineBase : WTNrEntity
    {
        private string _Name;
        [DBFieldString]
        public string Name { get => _Name; set => SetField(ref _Name, value); }

        private bool _DisableTools;
        [DBFieldBool]
        public bool DisableTools { get => _DisableTools; set => SetField(ref _DisableTools, value); }

        private bool _DisableToolLists;
        [DBFieldBool]
        public bool DisableToolLists { get => _DisableToolLists; set => SetField(ref _DisableToolLists, value); }

        public MachineBase() : base(null, 0) { }

        public MachineBase(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }
    }

    /// <summary>
    /// A machine type with the presetting settings of its tool lists: the preset file definition,
    /// whether feeds and speeds are shown (ShowFS) and whether tool numbers relate to T numbers
    /// (TRelation).
    /// </summary>
    [DBTable("Machines", "ID", KeyName = "Nr")]
    public class Machine : MachineBase, ITempSettingBound, IAppUserSelectionBound
    {
        private string _PresetFileDef;
        [DBFieldString(DefaultValue = null)]
        public string PresetFileDef { get => _PresetFileDef; set => SetField(ref _PresetFileDef, value); }

        private bool _ShowFS;
        [DBFieldBool]
        public bool ShowFS { get => _ShowFS; set => SetField(ref _ShowFS, value); }

        private bool _TRelation;
        [DBFieldBool]
        public bool TRelation { get => _TRelation; set => SetField(ref _TRelation, value); }

        public Machine() : base(null, 0) { }

        public Machine(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }

        public string SettingName() => "ActiveMachineNr";

        public string SelectionName() => "SelMachineNr";

        /// <summary>
        /// A tool number template is a prefix followed by tDigits digits (prefix 12, 3 digits gives
        /// 12000..12999); it is valid when it has at least one digit, the prefix is not negative and
        /// its highest number fits an int.
        /// </summary>
        public static bool IsToolNrTemplateValid(int? toolsNrPrefix, ref short tDigits)
        {
            long prefix = toolsNrPrefix ?? 0;
            if (tDigits < 1 || prefix < 0)
                return false;
            return (prefix + 1) * Math.Pow(10, tDigits) - 1 <= int.MaxValue;
        }
    }
}
