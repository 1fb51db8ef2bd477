/*
 * Groups ExpertItemModel entries under one tool or part entity name, with its own visibility flag.
 */
using System.ComponentModel;

namespace GalviDex.Models
{
    public class ExpertSelectModel : BaseModel
    {
        private BindingList<ExpertItemModel> _expertItems;
        private string _toolOrPartEntityName;
        private bool _isVisible;

        public ExpertSelectModel(string entityName)
        {
            // Created before any property is set, so ExpertItems is never null on a new instance.
            // Adding items raises ListChanged, not PropertyChanged.
            _expertItems = new BindingList<ExpertItemModel>();
            ToolOrPartEntityName = entityName;
        }
        
        public BindingList<ExpertItemModel> ExpertItems
        {
            get => _expertItems;
            set => SetField(ref _expertItems, value);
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
    }
}
