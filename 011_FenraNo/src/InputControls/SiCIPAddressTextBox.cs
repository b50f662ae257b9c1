/*
 * Splits an IPv4 address across four inner text boxes and keeps them in sync with this TextBox's
 * own Text. After loading, the control finds template parts IPPart1 to IPPart4, fills them from
 * Text with setInitialValues, and listens to both sides: an edit in a part rebuilds Text with
 * getCompleteIP, and a change to Text spreads the parts back out. Preview keyboard and paste
 * handlers on the outer control let only digits through. They also move the caret between parts on
 * '.', arrow keys, Backspace at a border and a full part. A left click is mapped by x position to
 * the start or end of one part.
 */
using FenraNo.Markup;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FenraNo.InputControls {
    public class SiCIPAddressTextBox : System.Windows.Controls.TextBox {

        private string _IPString;

        /// <summary>
        /// Cached template parts, null until the matching validateTextBoxN finds them; every
        /// handler that touches them assumes OnLoaded found all four.
        /// </summary>
        private System.Windows.Controls.TextBox _ipTextBox1;
        private System.Windows.Controls.TextBox _ipTextBox2;
        private System.Windows.Controls.TextBox _ipTextBox3;
        private System.Windows.Controls.TextBox _ipTextBox4;

        /// <summary>
        /// Scratch state shared by the focus helpers: each helper overwrites _focusedTextbox with
        /// the box that has keyboard focus, and moveFocus reads it before replacing it.
        /// </summary>
        private UIElement _elementWithFocus;
        private TextBox _focusedTextbox;

        /// <summary>
        /// Kept in a field so OnUnloaded removes the same delegate instance that OnLoaded added.
        /// </summary>
        private System.Windows.DataObjectPastingEventHandler _pasteEventHandler;

        /// <summary>
        /// PointBoxWidth and TextBoxWidth give the pixel widths that getSector uses to turn a click
        /// position into a part; defaults 10 and 35 make each part-plus-separator slot 45 wide.
        /// </summary>
        public static readonly DependencyProperty PointBoxWidthProperty
            = DependencyProperty.Register("PointBoxWidth", typeof(double), typeof(SiCIPAddressTextBox),
                new FrameworkPropertyMetadata(10d));

        public static readonly DependencyProperty BorderBoxWidthProperty
            = DependencyProperty.Register("BorderBoxWidth", typeof(double), typeof(SiCIPAddressTextBox),
                new FrameworkPropertyMetadata(5d));

        public static readonly DependencyProperty TextBoxWidthProperty
            = DependencyProperty.Register("TextBoxWidth", typeof(double), typeof(SiCIPAddressTextBox),
                new FrameworkPropertyMetadata(35d));

        static SiCIPAddressTextBox() {
            // Makes WPF look up the default style keyed by this type, which must supply the
            // template with the IPPart1 to IPPart4 boxes.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCIPAddressTextBox),
                new FrameworkPropertyMetadata(typeof(SiCIPAddressTextBox)));
        }

        public SiCIPAddressTextBox() {
            Loaded += ((sender, e) => OnLoaded(e));
            Unloaded += ((sender, e) => OnUnloaded(e));

            _IPString = string.Empty;
        }

        protected virtual void OnLoaded(RoutedEventArgs e) {
            // The template must be applied before Template.FindName can return the part boxes.
            ApplyTemplate();

            // Handlers are wired only when all four parts exist; the && chain stops at the first
            // missing part.
            if (validateTextBox1() && validateTextBox2()
                    && validateTextBox3() && validateTextBox4()) {
                // Fills the parts from the current Text before the part handlers are attached, so
                // this first fill does not rebuild Text.
                setInitialValues();
                this.TextChanged += new TextChangedEventHandler(SiCIPAddressTextBox_TextChanged);

                _ipTextBox1.TextChanged += new TextChangedEventHandler(text1_TextChanged);
                _ipTextBox2.TextChanged += new TextChangedEventHandler(text2_TextChanged);
                _ipTextBox3.TextChanged += new TextChangedEventHandler(text3_TextChanged);
                _ipTextBox4.TextChanged += new TextChangedEventHandler(text4_TextChanged);
            }
            // The pasting handler is added even when the parts were not found.
            _pasteEventHandler = new System.Windows.DataObjectPastingEventHandler(checkPastedInput);
            DataObject.AddPastingHandler(this, _pasteEventHandler);
        }

        private void SiCIPAddressTextBox_TextChanged(object sender, TextChangedEventArgs e) {
            // Any change to the outer Text, including the one made by getCompleteIP, is split back
            // into the four parts.
            setInitialValues();
        }

        protected virtual void OnUnloaded(RoutedEventArgs e) {
            // Detaches with the same condition as OnLoaded; a new delegate over the same method
            // and target compares equal, so removal works.
            if (validateTextBox1() && validateTextBox2()
                    && validateTextBox3() && validateTextBox4()) {
                this.TextChanged -= new TextChangedEventHandler(SiCIPAddressTextBox_TextChanged);

                _ipTextBox1.TextChanged -= new TextChangedEventHandler(text1_TextChanged);
                _ipTextBox2.TextChanged -= new TextChangedEventHandler(text2_TextChanged);
                _ipTextBox3.TextChanged -= new TextChangedEventHandler(text3_TextChanged);
                _ipTextBox4.TextChanged -= new TextChangedEventHandler(text4_TextChanged);
            }
            DataObject.RemovePastingHandler(this, _pasteEventHandler);
        }

        public double PointBoxWidth {
            get { return (double)GetValue(PointBoxWidthProperty); }
            set { SetValue(PointBoxWidthProperty, value); }
        }

        public double BorderBoxWidth {
            get { return (double)GetValue(BorderBoxWidthProperty); }
            set { SetValue(BorderBoxWidthProperty, value); }
        }

        public double TextBoxWidth {
            get { return (double)GetValue(TextBoxWidthProperty); }
            set { SetValue(TextBoxWidthProperty, value); }
        }

        /// <summary>
        /// Joins the four parts with dots and writes the result to Text, which raises TextChanged
        /// on this control and so runs setInitialValues.
        /// </summary>
        public void getCompleteIP() {
            string ip = string.Format("{0}.{1}.{2}.{3}",
                                    _ipTextBox1.Text,
                                    _ipTextBox2.Text,
                                    _ipTextBox3.Text,
                                    _ipTextBox4.Text);
            // Only trailing dots are removed: parts "192","168","","" give "192.168", while
            // "1","","3","" give "1..3" and all-empty parts give "".
            ip = ip.TrimEnd('.');
            Text = ip;
        }

        /// <summary>
        /// Returns the cached box when present; otherwise it looks it up by name in the applied
        /// template and caches it. It returns false only while the part is still missing.
        /// validateTextBox2 to 4 do the same for IPPart2 to IPPart4.
        /// </summary>
        private bool validateTextBox1() {
            if (_ipTextBox1 != null)
                return true;

            _ipTextBox1 = Template.FindName("IPPart1", this) as TextBox;

            if (_ipTextBox1 != null)
                return true;

            return false;
        }

        private bool validateTextBox2() {
            if (_ipTextBox2 != null)
                return true;

            _ipTextBox2 = Template.FindName("IPPart2", this) as TextBox;

            if (_ipTextBox2 != null)
                return true;

            return false;
        }

        private bool validateTextBox3() {
            if (_ipTextBox3 != null)
                return true;

            _ipTextBox3 = Template.FindName("IPPart3", this) as TextBox;

            if (_ipTextBox3 != null)
                return true;

            return false;
        }

        private bool validateTextBox4() {
            if (_ipTextBox4 != null)
                return true;

            _ipTextBox4 = Template.FindName("IPPart4", this) as TextBox;

            if (_ipTextBox4 != null)
                return true;

            return false;
        }

        #region IP-Textparts

        private void text1_TextChanged(object sender, TextChangedEventArgs e) {
            // Marks the event handled so the part's TextChanged does not bubble on as this
            // control's own TextChanged; this control's TextChanged comes only from getCompleteIP
            // setting Text.
            e.Handled = true;
            getCompleteIP();
            continueInNextTextbox();
        }

        private void text2_TextChanged(object sender, TextChangedEventArgs e) {
            e.Handled = true;
            getCompleteIP();
            continueInNextTextbox();
        }

        private void text3_TextChanged(object sender, TextChangedEventArgs e) {
            e.Handled = true;
            getCompleteIP();
            continueInNextTextbox();
        }

        /// <summary>
        /// The last part rebuilds Text but does not advance, since no part follows it.
        /// </summary>
        private void text4_TextChanged(object sender, TextChangedEventArgs e) {
            e.Handled = true;
            getCompleteIP();
        }

        /// <summary>
        /// write the values into the textboxes. if the values are invalid, then set them to "empty".
        /// </summary>
        private void setInitialValues() {
            // Reset for each part inside the loop, so one bad part does not blank the ones after
            // it.
            bool isValid = true;

            string[] ip = new string[4];
            ip[0] = string.Empty;
            ip[1] = string.Empty;
            ip[2] = string.Empty;
            ip[3] = string.Empty;

            // Example: Text "10.0a.7.99.5" splits into five pieces. The loop reads only the first
            // four, and "0a" fails the digit test, so the parts become "10", "", "7", "99".
            string[] parts = Text.Split('.');

            for (int i = 0; i < parts.Length && i < ip.Length; i++) {
                isValid = true;

                foreach (char c in parts[i]) {
                    // A part is kept only if each character parses as an int and the part has at
                    // most three characters. An empty part skips the loop and stays empty.
                    if (!validateInputText(c.ToString()) || parts[i].Length > 3) {
                        isValid = false;
                        break;
                    }
                }

                if (isValid)
                    ip[i] = parts[i];
            }

            // Parts left unset or rejected are written as empty strings, so every box is always
            // overwritten.
            _ipTextBox1.Text = ip[0];
            _ipTextBox2.Text = ip[1];
            _ipTextBox3.Text = ip[2];
            _ipTextBox4.Text = ip[3];
        }

        /// <summary>
        /// if the last char in a box is entered, then set the focus to the next box.
        /// </summary>
        private void continueInNextTextbox() {
            // Advances only when the caret in the focused box sits at index 3, i.e. just after a
            // third character was typed at the end.
            _focusedTextbox = getFocusedUiElement() as TextBox;

            if (_focusedTextbox != null && _focusedTextbox.CaretIndex == 3) {
                moveFocus(System.Windows.Input.FocusNavigationDirection.Right);

                // After moveFocus the newly focused box gets its caret at 0 and all of its text
                // selected, so the next digits typed replace its old content.
                _focusedTextbox = getFocusedUiElement() as TextBox;
                if (_focusedTextbox != null) {
                    _focusedTextbox.Focus();
                    _focusedTextbox.CaretIndex = 0;
                    if (_focusedTextbox.Text.Length > 0)
                        _focusedTextbox.Select(0, _focusedTextbox.Text.Length);
                }
            }
        }

        /// <summary>
        /// return the UI-Elemet which is focused at the moment.
        /// </summary>
        /// <returns>an UIElement</returns>
        private UIElement getFocusedUiElement() {
            // Keyboard.FocusedElement may be a content element rather than a UIElement, in which
            // case this returns null and callers do nothing.
            _elementWithFocus = Keyboard.FocusedElement as UIElement;

            return _elementWithFocus;
        }

        /// <summary>
        /// moves the focus to the next textbox in the direction which is given.
        /// </summary>
        /// <param name="direction">the direction in which the focus is going to move to</param>
        private void moveFocus(FocusNavigationDirection direction) {
            // Callers must have set _focusedTextbox to a non-null box, since MoveFocus is called
            // on it without a check.
            TraversalRequest request = new TraversalRequest(direction);
            _focusedTextbox.MoveFocus(request);
            // Re-reads focus after the traversal. Moving left puts the caret at the end of the
            // previous part and moving right puts it at the start of the next, so typing continues
            // where the border was crossed.
            _focusedTextbox = Keyboard.FocusedElement as TextBox;
            if (_focusedTextbox != null) {
                _focusedTextbox.Focus();
                if (direction == FocusNavigationDirection.Left)
                    _focusedTextbox.CaretIndex = _focusedTextbox.Text.Length;
                else if (direction == FocusNavigationDirection.Right)
                    _focusedTextbox.CaretIndex = 0;
            }
        }

        /// <summary>
        /// select the complete text in the focused textbox.
        /// </summary>
        private void selectText() {
            _focusedTextbox = getFocusedUiElement() as TextBox;

            if (_focusedTextbox != null && _focusedTextbox.Text.Length > 0)
                _focusedTextbox.Select(0, _focusedTextbox.Text.Length);
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e) {
            base.OnPreviewKeyDown(e);

            // '.' in a non-empty part with nothing selected jumps to the next part and selects its
            // text. The key is swallowed; in an empty part it falls through to text input, where
            // validateInputText rejects '.'.
            if (e.Key == System.Windows.Input.Key.OemPeriod) { //the "Oem-period" is the .
                _focusedTextbox = getFocusedUiElement() as TextBox;
                if (_focusedTextbox != null && _focusedTextbox.SelectedText.Length == 0 && _focusedTextbox.Text.Length > 0) {
                    moveFocus(FocusNavigationDirection.Right);
                    selectText();
                    e.Handled = true;
                    return;
                }
            } else if (e.Key == Key.Left) {
                _focusedTextbox = getFocusedUiElement() as TextBox;
                // Left at caret 0 steps back a part, except in the first part where the key is
                // left to the box.
                if (_focusedTextbox != null && _focusedTextbox.CaretIndex == 0 && _focusedTextbox.Equals(_ipTextBox1) == false) {
                    moveFocus(FocusNavigationDirection.Left);
                    e.Handled = true;
                    return;
                }
            } else if (e.Key == System.Windows.Input.Key.Right) {
                _focusedTextbox = getFocusedUiElement() as TextBox;
                // Right at the end of the text steps forward a part, except in the last part.
                if (_focusedTextbox != null && _focusedTextbox.CaretIndex == _focusedTextbox.Text.Length && !_focusedTextbox.Equals(_ipTextBox4)) {
                    moveFocus(FocusNavigationDirection.Right);
                    e.Handled = true;
                    return;
                }
            } else if (e.Key == System.Windows.Input.Key.Back) {
                _focusedTextbox = getFocusedUiElement() as TextBox;
                // Backspace at caret 0 with no selection only moves to the end of the previous
                // part; it deletes nothing in this keystroke.
                if (_focusedTextbox != null && _focusedTextbox.CaretIndex == 0 && _focusedTextbox.Equals(_ipTextBox1) == false
                        && _focusedTextbox.SelectedText.Length == 0) {

                    moveFocus(FocusNavigationDirection.Left);
                    e.Handled = true;
                    return;
                }
            } else if (e.Key == System.Windows.Input.Key.Delete) {
                base.OnPreviewKeyDown(e);
            }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e) {
            base.OnPreviewTextInput(e);

            // Blocks any typed text that int.TryParse rejects. For example "7" passes, while "a",
            // "." and "-" are blocked.
            if (validateInputText(e.Text) == false)
                e.Handled = true;
        }

        /// <summary>
        /// Handles pastes into any of the parts as well as into this control. It cancels non-string
        /// data, strings longer than three characters (e.g. "192.168") and any string with a
        /// non-digit character, so "255" or "42" is accepted.
        /// </summary>
        protected void checkPastedInput(object sender, System.Windows.DataObjectPastingEventArgs e) {
            if (e.DataObject.GetDataPresent(typeof(System.String))) {
                string clipboardText = e.DataObject.GetData(typeof(System.String)).ToString();

                if (clipboardText.Length > 3) {
                    e.CancelCommand();
                    return;
                }

                foreach (char c in clipboardText) {
                    if (validateInputText(c.ToString()) == false) {
                        e.CancelCommand();
                        return;
                    }
                }
            } else {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Returns true when the whole string parses as a 32-bit int; callers pass single
        /// characters or typed text.
        /// </summary>
        protected bool validateInputText(string inputText) {
            bool isValid = false;

            int number;
            isValid = int.TryParse(inputText, out number);

            return isValid;
        }

        /// <summary>
        /// Member order matters: getSector casts an int straight to this enum, so even numbers
        /// select the first member of each part's pair and odd numbers the second.
        /// </summary>
        private enum sector {
            IpBox1vorne,
            IpBox1hinten,
            IpBox2vorne,
            IpBox2hinten,
            IpBox3vorne,
            IpBox3hinten,
            IpBox4vorne,
            IpBox4hinten
        }

        /// <summary>
        /// Example with widths 35 and 10 (slot 45): at x=20, (20-1)/45 and (20+10)/45 both floor to
        /// 0, giving 0 (IpBox1vorne). At x=40 they floor to 0 and 1, giving 1 (IpBox1hinten). At
        /// x=60 both floor to 1, giving 2 (IpBox2vorne).
        /// </summary>
        private sector getSector(double mouseposition) {
            int x = -1;
            double oneSector = TextBoxWidth + PointBoxWidth;

            if (oneSector != 0) {
                double rt = (mouseposition - 1) / (oneSector);

                double rt2 = (mouseposition + (PointBoxWidth)) / (oneSector);

                // The second of a slot's pair is chosen when x is within PointBoxWidth of the next
                // slot boundary, i.e. near the separator after the part.
                if (Math.Floor(rt) != Math.Floor(rt2))
                    x = ((int)Math.Floor(rt) * 2) + 1;
                else
                    x = (int)Math.Floor(rt) * 2;
            }

            // With both widths zero this returns (sector)-1, which matches no case in OnMouseUp.
            return (sector)x;
        }

        protected override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e) {
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left) {
                base.OnMouseUp(e);
                Point p = e.GetPosition(this);

                // Only clicks strictly inside the control's width are mapped; positions past the
                // fourth slot give values above 7 and fall to the default case.
                if (p.X < this.ActualWidth && p.X > 0) {
                    sector ret = getSector(p.X);

                    // Members ending in "vorne" put the caret at 0 of their part, those ending in
                    // "hinten" put it after the part's last character.
                    switch (ret) {
                        case sector.IpBox1vorne:
                            _ipTextBox1.Focus();
                            _ipTextBox1.CaretIndex = 0;
                            break;
                        case sector.IpBox1hinten:
                            _ipTextBox1.Focus();
                            _ipTextBox1.CaretIndex = _ipTextBox1.Text.Length;
                            break;

                        case sector.IpBox2vorne:
                            _ipTextBox2.Focus();
                            _ipTextBox2.CaretIndex = 0;
                            break;
                        case sector.IpBox2hinten:
                            _ipTextBox2.Focus();
                            _ipTextBox2.CaretIndex = _ipTextBox2.Text.Length;
                            break;

                        case sector.IpBox3vorne:
                            _ipTextBox3.Focus();
                            _ipTextBox3.CaretIndex = 0;
                            break;
                        case sector.IpBox3hinten:
                            _ipTextBox3.Focus();
                            _ipTextBox3.CaretIndex = _ipTextBox3.Text.Length;
                            break;

                        case sector.IpBox4vorne:
                            _ipTextBox4.Focus();
                            _ipTextBox4.CaretIndex = 0;
                            break;
                        case sector.IpBox4hinten:
                            _ipTextBox4.Focus();
                            _ipTextBox4.CaretIndex = _ipTextBox4.Text.Length;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        #endregion

    }
}
