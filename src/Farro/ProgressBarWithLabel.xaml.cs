/*
 * Lookless WPF control that holds two bindable dependency properties, a string Key and an untyped
 * Value, both null by default; nothing here draws content, so its whole appearance comes from a
 * template.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Farro
{
    class ProgressBarWithLabel : Control
    {
        static ProgressBarWithLabel()
        {
            // Points default-style lookup at this class, so a style keyed on ProgressBarWithLabel
            // must exist in the theme resources or the control has no visuals.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressBarWithLabel), new FrameworkPropertyMetadata(typeof(ProgressBarWithLabel)));
        }

        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register("Key", typeof(string), typeof(ProgressBarWithLabel), new PropertyMetadata(null));

        public string Key
        {
            get { return (string)GetValue(KeyProperty); }
            set { SetValue(KeyProperty, value); }
        }

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(Object), typeof(ProgressBarWithLabel), new PropertyMetadata(null));
        
        public Object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

    }
}
