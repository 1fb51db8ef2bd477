/*
 * Maps revision-control tracking settings into an UpdateRCSettingsModel for display, and maps an
 * edited model back into a new RevisionControlSettings object. The generic GetModel and Refresh
 * pick their work by the requested type and throw NotImplementedException for any type but
 * UpdateRCSettingsModel. Reading goes through GetUpdateRCSettingsModel, which passes its result
 * through Refresh, and Refresh returns the model unchanged.
 */
using System;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.BusinessFacade
{
	public class RCSettingsFacade : BaseBusinessFacade , IRCSettingsService
	{
		public RCSettingsFacade()
		{
		}

		public T GetModel<T>(params object[] list) where T : BaseModel
		{
			if (typeof(T) == typeof(UpdateRCSettingsModel))
				return (T)this.GetUpdateRCSettingsModel();

			throw new NotImplementedException();
		}

		private BaseModel GetUpdateRCSettingsModel()
		{
			UpdateRCSettingsModel baseModel = new UpdateRCSettingsModel();
			RevisionControlSettings revisionControlSettings = new RevisionControlSettings();
			baseModel.CheckParts = revisionControlSettings.TrackParts;
			baseModel.CheckTools = revisionControlSettings.TrackTools;
			baseModel.CheckToollists = revisionControlSettings.TrackToolLists;
			baseModel.CheckNCFolder = revisionControlSettings.TrackNCFolder;
			baseModel.RCCommentMandatory = revisionControlSettings.RCCommentMandatory;
			// The single TrackMode value becomes two flags, and a mode other than FDA or ISO
			// leaves both flags false.
			baseModel.IsModeFDA = revisionControlSettings.TrackMode == TrackModes.FDA;
			baseModel.IsModeISO = revisionControlSettings.TrackMode == TrackModes.ISO;
			return Refresh(baseModel);
		}

		public T Refresh<T>(T model) where T : BaseModel
		{
			if (typeof(T) == typeof(UpdateRCSettingsModel))
				return (T)(object)this.Refresh((UpdateRCSettingsModel)(object)model);

			throw new NotImplementedException();
		}

		public BaseModel Refresh(UpdateRCSettingsModel model)
		{
			return model;
		}

		public void UpdateRCSettings(UpdateRCSettingsModel model)
		{
			var updated = new RevisionControlSettings
			{
				TrackTools = model.CheckTools,
				TrackParts = model.CheckParts,
				TrackToolLists = model.CheckToollists,
				TrackNCFolder = model.CheckNCFolder,
				RCCommentMandatory = model.RCCommentMandatory
			};
			// FDA is tested first, so a model with both flags set yields FDA. With neither flag
			// set, TrackMode keeps whatever the new object was created with.
			if (model.IsModeFDA)
				updated.TrackMode = TrackModes.FDA;
			else if (model.IsModeISO)
				updated.TrackMode = TrackModes.ISO;
		}
	}
}
