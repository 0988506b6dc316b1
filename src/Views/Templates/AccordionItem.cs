using LanriZo.ViewModels;

namespace LanriZo.Views.Templates
{
    /// <summary>
    /// Item of an AccordionView, tied to the cell that shows it.
    /// </summary>
    public class AccordionItem : ViewModelBase
    {
        bool isSelected;

        public AccordionCell Cell { get; set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set { SetObservableProperty(ref isSelected, value); }
        }
    }
}
