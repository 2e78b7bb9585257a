/*
 * Builds an integer spin box from a control template. On the first Loaded with a template, it
 * finds the text box and two repeat buttons by part name, wires their events and sets the value to
 * 1. Every text change strips non-digit characters. Up adds one, and down subtracts one only while
 * the result stays above zero. Value reads and writes the text box directly, so before loading it
 * returns 0 and ignores writes.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Simulo.GUI.Resources.Controls
{
    [TemplatePart(Name = "PART_ButtonDown", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_NumericValue", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_ButtonUp", Type = typeof(RepeatButton))]


    public class NumericUpDown : Control
    {
        private TextBox _textBox;
        private RepeatButton _buttonUp;
        private RepeatButton _buttonDown;


        static NumericUpDown()
        {
            
        }

        public NumericUpDown()
        {

            this.Loaded += new RoutedEventHandler(NumericUpDown_Loaded);
        }

        private void NumericUpDown_Loaded(object sender, RoutedEventArgs e)
        {
            // Without a template nothing is wired and the handler stays subscribed, so a later
            // Loaded tries again.
            if (this.Template != null)
            {
                // Wired once: leaving and re-entering the visual tree raises Loaded again.
                this.Loaded -= NumericUpDown_Loaded;
                _textBox = this.Template.FindName("PART_NumericValue", this) as TextBox;
                _buttonUp = this.Template.FindName("PART_ButtonUp", this) as RepeatButton;
                _buttonDown = this.Template.FindName("PART_ButtonDown", this) as RepeatButton;

                _buttonUp.Click += new RoutedEventHandler(_buttonUp_Click);
                _buttonDown.Click += new RoutedEventHandler(_buttonDown_Click);
                _textBox.SizeChanged += new SizeChangedEventHandler(_textBox_SizeChanged);
                // Sizes the buttons once right away; the handler ignores its arguments, so null is
                // accepted.
                _textBox_SizeChanged(null,null);

                _textBox.TextChanged += new TextChangedEventHandler(_textBox_TextChanged);
                // Set after the filter is wired, so the initial text also goes through it.
                this.Value = 1;
            }
        }


        void _textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string buffer = string.Empty;
            for (int i = 0; i < _textBox.Text.Length; i++)
            {
                char tmpChar = _textBox.Text[i];
                // The regex keeps only the digits 0 to 9, so minus signs and decimal points are
                // dropped: "-1.5" becomes "15".
                if (Regex.IsMatch(tmpChar.ToString(), "[0-9]+"))
                {
                    buffer += _textBox.Text[i].ToString();
                }
            }
            _textBox.Text = buffer;
        }

        void _textBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double height = _textBox.ActualHeight;
            _buttonUp.Height = height / 2;
            _buttonDown.Height = height / 2;
        }

        void _buttonDown_Click(object sender, RoutedEventArgs e)
        {
            int current;
            // If parsing fails, current is 0: empty text or a digit run beyond int range makes up
            // give 1.
            int.TryParse(_textBox.Text, out current);
            int num = current - 1;
            // At 1, num is 0, so the text stays 1.
            if (num > 0)
            {
                _textBox.Text = Convert.ToString(num);
            }
        }

        void _buttonUp_Click(object sender, RoutedEventArgs e)
        {
            int current;
            int.TryParse(_textBox.Text, out current);
            int num = current + 1;
            _textBox.Text = Convert.ToString(num);
        }

        public int Value
        {
            get
            {
                int current;
                // Returns 0 before a template is loaded, or when the text is empty or too large
                // for int.
                if(_textBox != null && int.TryParse(_textBox.Text, out current))
                    return current;
                return 0;
            }
            set
            {
                if (_textBox != null)
                    _textBox.Text = Convert.ToString(value);
            }
        }
    }
}
