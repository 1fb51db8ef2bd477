/*
 * Builds the expert selection grid and launches expert programs. GetModel creates an
 * ExpertSelectModel from the expert numbers returned by the S_ExpertSelectForm query. FindPicture
 * supplies each item's picture, and the list is padded to nine entries. FindFile locates an
 * expert's program under WTIO.DrabeRelRootDirectory and stores its path, which Run requires to be
 * non-empty before launching.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform.WTEntities;
using resdata = GalviDex.Base;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class ExpertFacade : BaseBusinessFacade, IExpertService
    {
        #region IBaseService<ExpertSelectModel> Members

        public T GetModel<T> (params object [] list)  where T : BaseModel
        {
            // Only ExpertSelectModel is supported, and list[0] must be the tool or part entity
            // name as a string; any other T throws.
            if (typeof(T) == typeof(ExpertSelectModel))
                return (T)(object)GetExpertSelectModel((string)list[0]);
            
            // Add more if statements here for other models if needed, otherwise this exception gets thrown:
            throw new NotImplementedException();
        }

        private BaseModel GetExpertSelectModel(string toolOrPartEntityName)
        {
            var model = new ExpertSelectModel(toolOrPartEntityName);
            using (var dataTable = WTDP.FillDataTable(WTDP.GetQuery.S_ExpertSelectForm()))
            {
                foreach(System.Data.DataRow row in dataTable.Rows)
                {
                    // Each row's Nr becomes the expert number, and every loaded item starts
                    // visible.
                    var item = new ExpertItemModel(row.FValue<int>("Nr"), toolOrPartEntityName);
                    item.Bitmap = FindPicture(item);
                    item.IsVisible = true;
                    model.ExpertItems.Add(item);
                }
            }
            // Pads the list with empty items up to index 8, so it always has at least 9 entries.
            // Only the first padding item is visible: with 3 experts it has index 3, which equals
            // the expert count.
            var expertCount = model.ExpertItems.Count;
            // With nine or more experts the loop body never runs, so no empty item is added.
            for (int i = model.ExpertItems.Count; i <= 8; i++)
            {
                var item = new ExpertItemModel(0, "")
                {
                    IsVisible = expertCount == i
                };
                model.ExpertItems.Add(item); 
            }
            return model;
        }

        public T Refresh <T> (T model) where T : BaseModel
        {
            throw new NotImplementedException();
        }
        #endregion

        #region IExpertService Members

        public bool FindFile (ExpertItemModel model)
        {
            string[] extensions = {".exe", ".mde", ".mdb"};

            foreach (var ext in extensions)
            {
                // Extensions are tried in order and the first existing file wins, e.g. expert 5 is
                // looked for as WTE5.exe, then WTE5.mde, then WTE5.mdb.
                var temp = Path.Combine(WTIO.DrabeRelRootDirectory, "WTE" + model.Nr.ToString() + ext);
                if (File.Exists(temp))
                {
                    model.FullFilePath = temp;
                    return true;
                }
            }
            // A miss clears FullFilePath, which makes a later Run do nothing.
            model.FullFilePath = "";
            return false;
        }
        
        public void Run (ExpertItemModel model)
        {
            if (model.FullFilePath != "")
            {
                var expertLauncher = new WTExpertAppLauncher(model.FullFilePath, "WTExperts.NET");
                // The entity name is passed after "/entity:", e.g. "/entity:Tool" for the name
                // Tool.
                expertLauncher.LaunchWTApp(string.Format("/entity:{0}", model.ToolOrPartEntityName), "");
            }
        }
        #endregion

        private Bitmap FindPicture (ExpertItemModel model)
        {
            Bitmap result;
            #region Expert X
            // Expert 0 uses the built-in WTE0 image instead of a file; padding items also have Nr
            // 0, so they get this picture as well.
            if (model.Nr == 0)
            {
                using (var stream = new MemoryStream())
                {
                    try
                    {
                        resdata.img.WTE0.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                        // The image is copied out of the stream-backed bitmap so the result stays
                        // valid after the stream is disposed; any failure gives a null picture.
                        using (var temp = new Bitmap(stream)) result = new Bitmap(temp);
                    }
                    catch (Exception)
                    {
                        result = null;
                    }
                }
                return result;
            }
            #endregion
            
            string[] extensions = { ".bmp", ".png", ".jpg" };

            foreach (var ext in extensions)
            {
                var fileToLoad = Path.Combine(WTIO.DrabeRelRootDirectory, "WTE" + model.Nr.ToString() + ext);
                if (File.Exists(fileToLoad))
                {
                    try
                    {
                        // The file is read fully into memory, so the bitmap does not hold the file
                        // itself open; a file that fails to load is skipped and the next extension
                        // is tried.
                        var memStream = new MemoryStream(File.ReadAllBytes(fileToLoad));
                        result = new Bitmap(memStream);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    return result;
                }
            }
            // With no matching readable file, the picture is null.
            return null;
        }
    }
}
