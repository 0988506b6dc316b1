/*
 * A Button that re-raises each Clicked as Action, with itself as sender, and adds a bindable
 * ControlTemplate that is null by default.
 */
using System;
using Xamarin.Forms;

namespace LanriZo.Views.Controls
{
	/// <summary>
	/// Button whose click is also raised as Action.
	/// </summary>
	public class ExtendedButton : Button
	{
		public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(
			"ControlTemplate",
			typeof(ControlTemplate),
			typeof(ExtendedButton),
			null);

		public event EventHandler Action;

		public ExtendedButton()
		{
			// The null-conditional invoke makes a click with no Action subscriber do nothing.
			Clicked += (sender, e) => Action?.Invoke(this, e);
		}

		public ControlTemplate ControlTemplate
		{
			get { return (ControlTemplate)GetValue(ControlTemplateProperty); }
			set { SetValue(ControlTemplateProperty, value); }
		}
	}
}
