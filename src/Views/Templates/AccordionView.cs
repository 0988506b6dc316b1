/*
 * A list view whose item source is its own observable collection of AccordionItem, and which keeps
 * at most the tapped cell selected.
 */
namespace LanriZo.Views.Templates
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Linq;

    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;

    using global::LanriZo.Views.Templates;
    using global::LanriZo.ViewModels.Contracts;
	public partial class AccordionView : ListView
	{
        private ObservableCollection<AccordionItem> _items;

        public ICollection<AccordionItem> Items
        {
            get { return this._items; }
        }

        public AccordionView()
        {
            this._items = new ObservableCollection<AccordionItem>();
            InitializeComponent();
            // The source is the same collection that Items exposes, so items added through Items
            // appear in the list.
            this.ItemsSource = this._items;
        }

        /// <summary>
        /// Clears IsSelected on every item whose cell is linked and is not the tapped one, then
        /// selects the tapped cell. Items with no linked cell are left unchanged.
        /// </summary>
        public void Toggle(AccordionCell selectedItem)
        {
            foreach (var item in this._items)
            {
                if (item.Cell != null && item.Cell != selectedItem)
                {
                    item.IsSelected = false;
                }
            }

            selectedItem.IsSelected = true;
        }
    }
}
