/*
 * A list cell that ties itself to its bound AccordionItem and, when tapped, asks its parent
 * AccordionView to toggle selection; IsSelected is a bindable property that raises a
 * property-change notification whenever its value changes.
 */
namespace LanriZo.Views.Templates
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;

    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;

    using global::LanriZo.Views.Templates;
    using global::LanriZo.ViewModels.Contracts;

	public partial class AccordionCell : ViewCell
	{
        /// <summary>
        /// One-way, defaults to false; the static change callback forwards to the cell instance
        /// that changed.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create<AccordionCell, bool>(p => p.IsSelected, false, BindingMode.OneWay, null, OnIsSelectedChanged);

        public AccordionCell()
        {
            InitializeComponent();
        }


        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Only an AccordionItem context receives the back-reference. Any other context leaves
            // the item's Cell unset, so AccordionView.Toggle skips it.
            var viewModel = this.BindingContext as AccordionItem;
            if (viewModel != null)
            {
                viewModel.Cell = this;
            }
        }

        protected override void OnTapped()
        {
            base.OnTapped();

            // A cell hosted by anything other than an AccordionView ignores taps.
            var accordionView = this.Parent as AccordionView;
            if (accordionView != null)
            {
                accordionView.Toggle(this);
            }
        }
        private static void OnIsSelectedChanged(BindableObject bindable, bool oldValue, bool newValue)
        {
            var control = bindable as AccordionCell;
            if (control == null)
            {
                return;
            }

            control.OnIsSelectedChanged();
        }
        private void OnIsSelectedChanged()
        {
            this.OnPropertyChanged("IsSelected");
        }

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }
    }
}
