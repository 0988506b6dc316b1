using System;
using LanriZo.Plumbing;
using Xamarin.Forms;

namespace LanriZo.Views.Controls
{
	/// <summary>
	/// Entry used by the forms: carries the floating label's name and caption, the control to
	/// focus next and the error state that the form's renderer draws.
	/// </summary>
	public class ExtendedEntry : Entry
	{
		public static readonly BindableProperty HasErrorProperty = BindableProperty.Create(
			"HasError",
			typeof(bool),
			typeof(ExtendedEntry),
			false);

		public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(
			"ControlTemplate",
			typeof(ControlTemplate),
			typeof(ExtendedEntry),
			null);

		/// <summary>
		/// Raised with OnNextElementAction when the return key completes the entry.
		/// </summary>
		public event EventHandler CompleteReturn;

		public event EventHandler OnNextElementAction;

		public ExtendedEntry()
		{
			Completed += (sender, e) =>
			{
				CompleteReturn?.Invoke(this, e);
				OnNextElementAction?.Invoke(this, e);
			};
		}

		public string ItemName { get; set; }

		public string HolderTextConstant { get; set; }

		public string NextElement { get; set; }

		public ReturnButtonType ReturnButton { get; set; }

		public bool Filled { get; set; }

		public int MaxCharacters { get; set; }

		public bool HasError
		{
			get { return (bool)GetValue(HasErrorProperty); }
			set { SetValue(HasErrorProperty, value); }
		}

		public ControlTemplate ControlTemplate
		{
			get { return (ControlTemplate)GetValue(ControlTemplateProperty); }
			set { SetValue(ControlTemplateProperty, value); }
		}

		/// <summary>
		/// Brings up the soft keyboard for the focused entry; drawing it is the platform renderer's.
		/// </summary>
		public void ShowKeyboard()
		{
		}
	}
}
