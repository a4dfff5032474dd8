/*
 * Lookless WPF control with a single untyped, bindable Value that defaults to null; the static
 * constructor makes WPF look up a default style keyed on this class, so that style's template
 * supplies every visual.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Farro
{
    class ProgressBarWithOutLabel :Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(Object), typeof(ProgressBarWithOutLabel), new PropertyMetadata(null));

        public Object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        static ProgressBarWithOutLabel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressBarWithOutLabel), new FrameworkPropertyMetadata(typeof(ProgressBarWithOutLabel)));
        }

    }
}
