/*
 * Extends NewSlider with text, unit, icon, brush, layout-flag and item-list settings held as
 * dependency properties. Each is registered through ControlExtend.RegisterProperty with a value as
 * its last argument. Beyond the typed wrappers the class has no logic of its own, so how these
 * values are laid out is decided by the theme style keyed by TextSlider.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Mconsole.Controls.Helper;

namespace Mconsole.Controls.Crl
{
    public class TextSlider : NewSlider
    {

        /// <summary>
        /// The last argument of these RegisterProperty calls is Brushes.White, Brushes.Transparent,
        /// null, false or true. The getters below cast GetValue directly, so the bool properties
        /// need a non-null bool to be stored or the cast throws.
        /// </summary>
        public static readonly DependencyProperty TextBrushProperty = ControlExtend.RegisterProperty("TextBrush", typeof(Brush), typeof(TextSlider), Brushes.White);

        public static readonly DependencyProperty MainBrushProperty = ControlExtend.RegisterProperty("MainBrush", typeof(Brush), typeof(TextSlider), Brushes.Transparent);

        public static readonly DependencyProperty TextProperty = ControlExtend.RegisterProperty("Text", typeof(string), typeof(TextSlider), null);

        public static readonly DependencyProperty UnitProperty = ControlExtend.RegisterProperty("Unit", typeof(string), typeof(TextSlider), null);

        public static readonly DependencyProperty MiniModeProperty = ControlExtend.RegisterProperty("MiniMode", typeof(bool), typeof(TextSlider), false);

        public static readonly DependencyProperty IconProperty = ControlExtend.RegisterProperty("Icon", typeof(object), typeof(TextSlider), null);

        public static readonly DependencyProperty SingleLineProperty = ControlExtend.RegisterProperty("SingleLine", typeof(bool), typeof(TextSlider), true);

        public static readonly DependencyProperty IsTextUpProperty = ControlExtend.RegisterProperty("IsTextUp", typeof(bool), typeof(TextSlider), true);

        /// <summary>
        /// Items holds a List&lt;string&gt; reference, and changing the list's contents in place
        /// does not call SetValue. Only assigning a new list goes through the dependency property
        /// system.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = ControlExtend.RegisterProperty("Items", typeof(List<string>), typeof(TextSlider), null);

        //选中的时候效果
        public static readonly DependencyProperty FocusedBrushProperty = ControlExtend.RegisterProperty("FocusedBrush", typeof(Brush), typeof(TextSlider), Brushes.White);



        static TextSlider()
        {
            // Makes the control look up the theme style for TextSlider instead of the one
            // NewSlider resolves to.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextSlider), new FrameworkPropertyMetadata(typeof(TextSlider)));
        }

        public TextSlider() { }

        private void TextSlider_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }

        public bool SingleLine
        {
            get { return (bool)GetValue(SingleLineProperty); }
            set { SetValue(SingleLineProperty, value); }
        }
        public List<string> Items
        {
            get { return (List<string>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }
        public bool IsTextUp
        {
            get { return (bool)GetValue(IsTextUpProperty); }
            set { SetValue(IsTextUpProperty, value); }
        }
        /// <summary>
        /// Icon is typed object and returned uncast, so any value can be stored, from an image
        /// source to a UI element.
        /// </summary>
        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        public Brush FocusedBrush
        {
            get { return (Brush)GetValue(FocusedBrushProperty); }
            set { SetValue(FocusedBrushProperty, value); }
        }
            
        public Brush MainBrush
        {
            get { return (Brush)GetValue(MainBrushProperty); }
            set { SetValue(MainBrushProperty, value); }
        }
        public Brush TextBrush
        {
            get { return (Brush)GetValue(TextBrushProperty); }
            set { SetValue(TextBrushProperty, value); }
        }
        
        public string Unit
        {
            get { return (string)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }
        
        public bool MiniMode
        {
            get { return (bool)GetValue(MiniModeProperty); }
            set { SetValue(MiniModeProperty, value); }
        }

        /// <summary>
        /// Text and Unit are separate strings, both registered with null as the last argument, and
        /// no code here joins them. Any combined display such as a number followed by its unit is
        /// left to the template.
        /// </summary>
        public string Text {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
