/*
 * Picker with extra bindable settings for border colour, text size, return-key type, next element
 * name, error state and a control template. It also has plain properties for an item name, holder
 * text and return type. Placeholder reads and writes the picker's Title. The class only stores
 * these values and does not act on them itself.
 */
using LanriZo.Plumbing;
using Xamarin.Forms;

namespace LanriZo.Views.Controls
{
	public class ExtendedPicker : Picker
	{
		public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(
			"BorderColor",
			typeof(Color),
			typeof(ExtendedEntry),
			Color.Default);

		/// <summary>
		/// Defaults to float.MaxValue when never set.
		/// </summary>
		public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(
			"TextSize",
			typeof(float),
			typeof(ExtendedEntry),
			float.MaxValue);

		public static readonly BindableProperty ReturnButtonProperty = BindableProperty.Create(
			"ReturnButton",
			typeof(ReturnButtonType),
			typeof(ExtendedPicker),
			ReturnButtonType.Done);

		public static readonly BindableProperty NextElementProperty = BindableProperty.Create(
			"NextElement",
			typeof(string), typeof(ExtendedPicker), string.Empty);

		public static readonly BindableProperty HasErrorProperty = BindableProperty.Create(
			"HasError",
			typeof(bool),
			typeof(ExtendedPicker),
			false);

		public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(
			"ControlTemplate",
			typeof(ControlTemplate),
			typeof(ExtendedPicker),
			null);

		/// <summary>
		/// ItemName, HolderTextConstant and ReturnType are plain CLR properties. They can be
		/// assigned but cannot be binding targets, and they raise no change events.
		/// </summary>
		public string ItemName { get; set; }

		public string HolderTextConstant { get; set; }

		public ReturnType ReturnType { get; set; }

		/// <summary>
		/// A picker's placeholder is its Title.
		/// </summary>
		public string Placeholder
		{
			get { return Title; }
			set { Title = value; }
		}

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

		public string NextElement
		{
			get { return (string)GetValue(NextElementProperty); }
			set { SetValue(NextElementProperty, value); }
		}

		public ReturnButtonType ReturnButton
		{
			get { return (ReturnButtonType)GetValue(ReturnButtonProperty); }
			set { SetValue(ReturnButtonProperty, value); }
		}

		public Color BorderColor
		{
			get { return (Color)GetValue(BorderColorProperty); }
			set { SetValue(BorderColorProperty, value); }
		}

		public float TextSize
		{
			get { return (float)GetValue(TextSizeProperty); }
			set { SetValue(TextSizeProperty, value); }
		}
	}
}
