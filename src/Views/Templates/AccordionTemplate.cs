/*
 * A stack layout built around an accordion-item view model that it uses as its binding context.
 */
namespace LanriZo.Views.Templates
{
    using global::System;
    using global::System.Collections.Generic;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using global::LanriZo.ViewModels.Contracts;

    public partial class AccordionTemplate : StackLayout
    {
        public AccordionTemplate(IAccordionItemViewModel viewModel)
        {
            // The context is set before InitializeComponent, so XAML bindings resolve against the
            // view model as they are created.
            base.BindingContext = viewModel;
            InitializeComponent();
        }

        public void openAction(object sender, EventArgs e)
        {
        }
    }
}
