/*
 * Holds one selectable item for a tool or part entity: its number, a file path, a loaded bitmap
 * and a visibility flag, each raising PropertyChanged when it changes.
 */
using System.Drawing;

namespace GalviDex.Models
{
    public class ExpertItemModel : BaseModel
    {
        private int _nr;
        private string _fullFilePath;
        private Bitmap _bitmap;
        private string _toolOrPartEntityName; 
        private bool _isVisible;

        public int Nr
        {
            get => _nr;
            set => SetField(ref _nr, value);
        }

        public string FullFilePath
        {
            get => _fullFilePath;
            set => SetField(ref _fullFilePath, value);
        }

        public Bitmap Bitmap
        {
            get => _bitmap;
            set => SetField(ref _bitmap, value);
        }

        public string ToolOrPartEntityName
        {
            get => _toolOrPartEntityName;
            set => SetField(ref _toolOrPartEntityName, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetField(ref _isVisible, value);
        }

        /// <summary>
        /// Sets only the number and entity name; FullFilePath and Bitmap stay null and IsVisible
        /// stays false until assigned.
        /// </summary>
        public ExpertItemModel(int activeNr, string entityName)
        {
            Nr = activeNr;
            ToolOrPartEntityName = entityName;
        }
    }
}
