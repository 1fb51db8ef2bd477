using System.Data.Common;
using GalviDex.Base.Exceptions;

namespace GalviDex.Base
{
    /// <summary>
    /// Repräsentiert temporäre Einstellungen für das aktuellle Programm, die nur während der Programmlaufzeit gültig sind.
    /// </summary>
    public class TempSettings : WTSettings
    {
        #region members

        private static TempSettings Instance;

        #endregion

        #region Overrides

        protected override string TableName
        {
            get { return "TempSettings"; }
        }

        protected override bool UserDependent
        {
            get { return false; }
        }

        protected override eMode Mode
        {
            get { return eMode.Setting; }
        }

        protected override string SettingRoot
        {
            get { return @"HKEY_CURRENT_USER\Software\LanriNor\LanriNor\Settings\Temp"; }
        }

        /// <summary>
        /// momentan gesetzter Partnr. als Kontext für z.B. CalcShow
        /// </summary>
        public int? ActivePartID
        {
            get
            {
                return GetSetting<int?>(nameof(ActivePartID), null);
            }
            set
            {
                SetSetting(nameof(ActivePartID), value);
            }
        }

        /// <summary>
        /// momentan gesetzter Teilebildnr. als Kontext für z.B. CalcShow
        /// </summary>
        public int? ActivePartPicID
        {
            get
            {
                return GetSetting<int?>(nameof(ActivePartPicID), null);
            }
            set
            {
                SetSetting(nameof(ActivePartPicID), value);
            }
        }

        /// <summary>
        /// momentan gesetzter GruppierungsId als Kontext (für das ToolGroupWindow)
        /// </summary>
        public int? ActiveGroupID
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveGroupID), null);
            }
            set
            {
                SetSetting(nameof(ActiveGroupID), value);
            }
        }

        /// <summary>
        /// momentan gesetzter MatchCode als Suchkontext
        /// </summary>
        public int? ActiveMatchCodeID
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveMatchCodeID), null);
            }
            set
            {
                SetSetting(nameof(ActiveMatchCodeID), value);
            }
        }

        /// <summary>
        /// momentan gesetzter MaschienenDatensatz
        /// </summary>
        public short? ActiveMaskNr
        {
            get
            {
                return GetSetting<short?>(nameof(ActiveMaskNr), null);
            }
            set
            {
                SetSetting(nameof(ActiveMaskNr), value);
            }
        }

        /// <summary>
        /// momentan gesetzte MaschineNr (fremdgezogener WTMACHIN-DS)
        /// </summary>
        public int? ActiveMachineNr
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveMachineNr), null);
            }
            set
            {
                SetSetting(nameof(ActiveMachineNr), value);
            }
        }

        /// <summary>
        /// momentan gesetzter WZ im ToolWindow (nur Preset)
        /// </summary>
        public int? ActiveToolNr
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveToolNr), null);
            }
            set
            {
                SetSetting(nameof(ActiveToolNr), value);
            }
        }

        public int? ActiveToolListNr
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveToolListNr), null);
            }
            set
            {
                SetSetting(nameof(ActiveToolListNr), value);
            }
        }

        public int? ActiveToolListEntryNr
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveToolListEntryNr), null);
            }
            set
            {
                SetSetting(nameof(ActiveToolListEntryNr), value);
            }
        }

        /// <summary>
        /// 0=Kein Add On, sonst ref die AddOns-Tabelle
        /// </summary>
        public int? ActiveToolListAddOn
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveToolListAddOn), null);
            }
            set
            {
                SetSetting(nameof(ActiveToolListAddOn), value);
            }
        }

        /// <summary>
        /// momentan gesetzter DafRevision im ToolWindow (Fräsen)
        /// </summary>
        public int? ActiveCutDataNrP
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveCutDataNrP), null);
            }
            set
            {
                SetSetting(nameof(ActiveCutDataNrP), value);
            }
        }

        /// <summary>
        /// momentan gesetzter DafRevision im ToolWindow (Drehen)
        /// </summary>
        public int? ActiveCutDataNrT
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveCutDataNrT), null);
            }
            set
            {
                SetSetting(nameof(ActiveCutDataNrT), value);
            }
        }
        
        public int? ActiveGroupTreeID
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveGroupTreeID), null);
            }
            set
            {
                SetSetting(nameof(ActiveGroupTreeID), value);
            }
        }

        /// <summary>
        /// momentan gesetzter Technologische Aktion (nur Preset)
        /// </summary>
        public int? ActiveActionNr
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveActionNr), null);
            }
            set
            {
                SetSetting(nameof(ActiveActionNr), value);
            }
        }

        /// <summary>
        /// momentan gesetzter Action-Typ (nur Preset)
        /// </summary>
        public int? ActiveActionTypeNr
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveActionTypeNr), null);
            }
            set
            {
                SetSetting(nameof(ActiveActionTypeNr), value);
            }
        }
        
        /// <summary>
        /// momentan gesetzter RoleActionAccountNr im RoleWindow
        /// </summary>
        public int? ActiveRoleActionAccountNr
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveRoleActionAccountNr), null);
            }
            set
            {
                SetSetting(nameof(ActiveRoleActionAccountNr), value);
            }
        }

        public int? ActiveCommissionNr
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveCommissionNr), null);
            }
            set
            {
                SetSetting(nameof(ActiveCommissionNr), value);
            }
        }

        public int? ActiveJobId
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveJobId), null);
            }
            set
            {
                SetSetting(nameof(ActiveJobId), value);
            }
        }

        public int? ActiveJobMasterId
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveJobMasterId), null);
            }
            set
            {
                SetSetting(nameof(ActiveJobMasterId), value);
            }
        }

        public int? ActiveJobAddOn
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveJobAddOn), null);
            }
            set
            {
                SetSetting(nameof(ActiveJobAddOn), value);
            }
        }

        public int? ActiveNCObjectFileNr
        {
            get
            {
                return GetSetting<int?>(nameof(ActiveNCObjectFileNr), null);
            }
            set
            {
                SetSetting(nameof(ActiveNCObjectFileNr), value);
            }
        }

        /// <summary>
        /// momentan gesetzter NC-Ordner
        /// </summary>
        public int? ActiveNCFolderNr
        {
            get { return GetSetting<int?>(nameof(ActiveNCFolderNr), null); }
            set { SetSetting(nameof(ActiveNCFolderNr), value); }
        }

        /// <summary>
        /// letzter aktiver Exportpfad
        /// </summary>
        public string ExportPath
        {
            get { return GetSetting<string>(nameof(ExportPath), null); }
            set { SetSetting(nameof(ExportPath), value); }
        }

        /// <summary>
        /// liefert eingeloggten user
        /// </summary>
        public string UserName
        {
            get { return GetSetting<string>(nameof(UserName), null); }
            set { SetSetting(nameof(UserName), value); }
        }

        /// <summary>
        /// liefert aktive Spracheinstellung
        /// </summary>
        public string LVal
        {
            get { return GetSetting<string>(nameof(LVal), null); }
            set { SetSetting(nameof(LVal), value); }
        }

        public string LValCNC
        {
            get { return GetSetting<string>(nameof(LValCNC), null); }
            set { SetSetting(nameof(LValCNC), value); }
        }

        public string SelFilter
        {
            get { return GetSetting<string>(nameof(SelFilter), null); }
            set { SetSetting(nameof(SelFilter), value); }
        }

        /// <summary>
        /// Global eindeutige Identifikationsnummer für Grey9-Sessions
        /// </summary>
        public string WTGUID
        {
            get { return GetSetting<string>(nameof(WTGUID), null); }
            set { SetSetting(nameof(WTGUID), value); }
        }
        
        /// <summary>
        /// gibt an, ob es ein LanriNor-NC gibt
        /// </summary>
        public bool CNCIsReady
        {
            get { return GetSetting(nameof(CNCIsReady), false); }
            set { SetSetting(nameof(CNCIsReady), value); }
        }

        /// <summary>
        /// hiermit wird beim Useranlegen der Prime Passwortcheck übersprungen,
        /// muß also im vorausgehenden Script gesetzt werden
        /// </summary>
        public bool UserAddNoLogin
        {
            get { return GetSetting(nameof(UserAddNoLogin), false); }
            set { SetSetting(nameof(UserAddNoLogin), value); }
        }

        /// <summary>
        /// gibt an, ob LanriNor.NET gesetzt und korrekt initialisiert ist
        /// </summary>
        public bool WTIsReady
        {
            get { return GetSetting(nameof(WTIsReady), false); }
            set { SetSetting(nameof(WTIsReady), value); }
        }

        /// <summary>
        /// hiermit werden zusätzliche Revisionsstatus-Abläufe unterdrückt und nur der "angekommene" Status gesetzt.
        /// </summary>
        public bool RunAdditionalRCProceduresAllowed
        {
            get { return GetSetting(nameof(RunAdditionalRCProceduresAllowed), true); }
            set { SetSetting(nameof(RunAdditionalRCProceduresAllowed), value); }
        }

        /// <summary>
        /// hiermit werden beim Mehrfach-Revisionsstatus-Change die zusätzlichen Revisionsstatus-Abläufe unterdrückt
        /// und in eine Logdatei augegeben.
        /// </summary>
        public bool BulkRCOperationLogToFileAllowed
        {
            get { return GetSetting(nameof(BulkRCOperationLogToFileAllowed), true); }
            set { SetSetting(nameof(BulkRCOperationLogToFileAllowed), value); }
        }

        /// <summary>
        /// hier wird der Pfad zu der Logdatei abgelegt wenn die Protokollierung im Mehrfach-Revisionsstatus-Change erfolgen soll.
        /// </summary>
        public string BulkRCOperationLogFilePath
        {
            get { return GetSetting<string>(nameof(BulkRCOperationLogFilePath), ""); }
            set { SetSetting(nameof(BulkRCOperationLogFilePath), value); }
        }
        #endregion

        /// <summary>
        /// Makes the protected base Flush callable from outside.
        /// </summary>
        public new void Flush()
        {
            base.Flush();
        }

        #region Konstruktoren und Singleton 

        /// <summary>
        /// Lazy singleton without locking; ProcessTempSettings keeps its own separate instance.
        /// </summary>
        public static TempSettings GetInstance()
        {
            return Instance ?? (Instance = new TempSettings());
        }
        #endregion
    }
}
