/*
 * Defines one processing step of a job master as a JobSteps row, keyed by master id and step
 * number, with an autonumbered ID next to them.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
	/// <summary>Defines a processing step of a job master.</summary>
	[DBTable("JobSteps", "ID", KeyName = "JobMasterId, JobStep")]
	[EntityContext(EntityContext.JobStepType)]
	public class SimplestJobStepType : GalviDex.Base.WTDataBoundWithCompoundKey, GalviDex.Base.IKey
	{
		#region ID (Key-Feld1)
		private long _Id;

		/// <summary>
		/// Hides the base Nr with new, so Nr reads and writes ID only when accessed through this
		/// type.
		/// </summary>
		public new long Nr { get => ID;
							 set => ID = value; }

		[DBFieldLong(Autonumber = true)]
		public long ID
		{
			get => _Id;
			set => SetField(ref _Id, value);
		}
		#endregion ID (Key-Feld1)
		#region JobMaster-id (Key-Feld2)
		private int _JobMasterId;
		[DBFieldInt]
		public int JobMasterId
		{
			get => _JobMasterId;
			set => SetField(ref _JobMasterId, value);
		}
		#endregion JobMaster-id (Key-Feld2)
		#region JobStep (Key-Feld3)
		private int  _JobStep;

		[DBFieldInt]
		public int JobStep
		{
			get => _JobStep;
			set => SetField(ref _JobStep, value);
		}
		#endregion JobStep (Key-Feld3)

		public SimplestJobStepType(): base(null) {}
		/// <summary>
		/// Sets master and step through their properties, so both go through SetField change
		/// tracking.
		/// </summary>
		public SimplestJobStepType(int jobMasterId = 0, int jobStep = 0): base(null)
		{
			JobMasterId = jobMasterId;
			JobStep = jobStep;
		}

		/// <summary>JobStep formatted with leading zeros</summary>
		public string JobStepStr => JobStep.ToString("00");

		/// <summary>
		/// Shows the ID with the master id and step number, for example SimplestJobStepType(7),
		/// JobMasterID='3', JobStep='2'.
		/// </summary>
		public override string ToString() => $"{GetType().Name}({ID}), JobMasterID='{JobMasterId}', JobStep='{JobStep}'";
    }
}
