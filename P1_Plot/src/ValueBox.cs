/*
 * A numeric text box. Key presses are limited to digits, control characters, at most one decimal
 * separator of the current culture (unless OnlyInteger), and a leading minus sign (unless
 * OnlyPositive). Value and IsValidText parse the text with the current culture. The Left and Right
 * arrows move the caret directly. When OnCmdKey has a handler, Enter, Tab and Escape are raised
 * through it instead of going to the base key handling.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace P1_Plot
{
    public class ValueBox : TextBox
	{
		private bool _OnlyInteger;
        private bool _OnlyPositive;

        /// <summary>
        /// Only the first character of the culture's separator is kept, so the key filter and
        /// IsValidText both compare against a single character.
        /// </summary>
        protected char DecimalPointChar;

        public event EventHandler<KeyEventArgs> OnCmdKey;

        public bool OnlyInteger
        {
            get { return _OnlyInteger; }
            set { _OnlyInteger = value; }
        }

        public bool OnlyPositive
        {
            get { return _OnlyPositive; }
            set { _OnlyPositive = value; }
        }

        public double Value
        {
            get
            {
                // Empty or unparsable text yields 0, so "0" and invalid input look the same unless
                // IsValidText is checked.
                double d=0;
                double.TryParse(Text, out d);
                return d;
            }
            set
            {
                if (OnlyInteger)
                {
                    Text = value.ToString("0");
                }
                else
                {
                    // Keeps at least one decimal and at most six, so 2 becomes "2.0" and
                    // 1.23456789 becomes "1.234568" when the separator is ".".
                    Text = value.ToString("0.0#####");
                }
            }
        }

        public bool IsValidText
        {
            get
            {
                double d;
                if (double.TryParse(Text, out d))
                {
                    if (OnlyPositive && d < 0) { return false; }
                    // The key filter blocks typed separators but not pasted text, so this check is
                    // still needed.
                    if (OnlyInteger && Text.IndexOf(DecimalPointChar) != -1) { return false; }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public ValueBox()
        {
            DecimalPointChar = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool ret = false;

            if (keyData == Keys.Left)
            {
                if (SelectionStart > 0)
                {
                    SelectionStart--;
                }
                ret = true;
            }
            else if (keyData == Keys.Right)
            {
                SelectionStart++;
                ret = true;
            }
            else if (OnCmdKey!=null)
            {
                switch (keyData)
                {
                    case Keys.Enter:
                    case Keys.Tab:
                    case Keys.Escape:
                        KeyEventArgs e = new KeyEventArgs(keyData);
                        // Setting ret to true skips base.ProcessCmdKey, so the subscriber alone
                        // decides what these three keys do.
                        OnCmdKey(this, e);
                        ret = true;
                        break;
                }
            }

            if (!ret)
            {
                ret = base.ProcessCmdKey(ref msg, keyData);
            }

            return ret;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (Char.IsControl(e.KeyChar))
            {
                e.Handled = false;
            }
            else if (Char.IsDigit(e.KeyChar))
            {
                e.Handled = false;
            }
            else if (OnlyInteger==false && e.KeyChar == DecimalPointChar && Text.IndexOf(DecimalPointChar) == -1)
            {
                e.Handled = false;
            }
            else if (OnlyPositive == false && e.KeyChar == '-' && Text=="")
            {
                e.Handled = false;
            }
            else
            {
                // Rejected characters skip base.OnKeyPress, so KeyPress subscribers never see
                // them.
                e.Handled = true;
            }

            if (e.Handled == false)
            {
                base.OnKeyPress(e);
            }
        }
    }
}
