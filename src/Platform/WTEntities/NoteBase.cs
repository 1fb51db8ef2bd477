/*
 * NoteBase is an abstract note entity with a long Nr key and a text body. Four concrete subclasses
 * share that shape and differ only in the table their DBTable attribute maps them to, each keyed
 * by Nr. Loading and persistence are inherited from WTNrEntity. The subclasses add only
 * constructors that forward the provider and key.
 */
using System;
using System.ComponentModel;
using GalviDex.Base;
using GalviDex.Platform;


namespace GalviDex.Platform.WTEntities // package name must be passed with the tool's argument "namespace"
{
	#region Base Object
    public abstract class NoteBase : WTNrEntity
    {
		// Entity Members
        #region DBFields
		[DBFieldLong]
		// overrides base Nr
		public override long Nr { get => _Nr; set => SetField(ref _Nr, value); }
		
		/// <summary>
		/// Text of the note. Its DBFieldString attribute declares a null default value.
		/// </summary>
		private string _NoteText;

        [DBFieldString(DefaultValue=null)]
        public string NoteText
        {
            get { return _NoteText; }
            set { SetField(ref _NoteText, value, nameof(NoteText)); }
        }
        #endregion

        /// <summary>
        /// Protected, so only subclasses can reach it. A parameterless base call from a subclass
        /// binds to this overload and not to the one with optional arguments.
        /// </summary>
        protected NoteBase() : base(null, 0) { }


        /// <summary>
        /// A public constructor on an abstract class is reachable only through derived constructors
        /// such as the four below.
        /// </summary>
        public NoteBase(WTDataProvider wtdp = null, long nr = 0) 
            : base(wtdp, nr) { }
    }
    #endregion

    #region NoteNCFolders
    /// <summary>
    /// Each subclass below repeats this pattern with its own table name, so adding a note kind
    /// takes only a new attribute and a constructor.
    /// </summary>
    [DBTable("NoteNCFolders", "ID", 
             KeyName="Nr")]
    public class NoteNCFolders : NoteBase
    {
        public NoteNCFolders(WTDataProvider wtdp = null, long nr = 0) 
            : base(wtdp, nr) { }
    }
    #endregion

    #region NoteParts
    [DBTable("NoteParts", "ID", 
             KeyName="Nr")]
    public class NoteParts : NoteBase
    {
        public NoteParts(WTDataProvider wtdp = null, long nr = 0) 
            : base(wtdp, nr) { }
    }
    #endregion

    #region NoteTools
    [DBTable("NoteTools", "ID", 
             KeyName="Nr")]
    public class NoteTools : NoteBase
    {
        public NoteTools(WTDataProvider wtdp = null, long nr = 0) 
            : base(wtdp, nr) { }
    }
    #endregion

    #region NoteToolLists
    [DBTable("NoteToolLists", "ID", 
             KeyName="Nr")]
    public class NoteToolLists : NoteBase
    {
        public NoteToolLists(WTDataProvider wtdp = null, long nr = 0) 
            : base(wtdp, nr) { }
    }
    #endregion
}
