/*
 * Wraps a RichTextBox to show TINY source, colouring breakpoint lines red, showing the current
 * execution line in bold blue, and showing the caret's line as "Ln n" in a label. Lines are
 * numbered from 1 and found by counting '\n' characters, so SelectLine, CharactersBeforeLine and
 * LineNumberOfCarrot all rely on the text holding single '\n' line ends. Each marking method
 * selects a line, changes the colour or font of the selection, then sets the selection length to
 * zero. Breakpoints exist only as red text, so Step must restore a line's red after removing the
 * blue marker from it. Steps that arrive while the box is hidden are stored and replayed when it
 * becomes visible.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Tiny
{
    /// <summary>
    /// Signature of SourceChanged, which passes no arguments.
    /// </summary>
    public delegate void SourceChangeDelegate();

    /// <summary>
    /// Displays source code in a richtextbox object having the following features
    /// 
    ///   * breakpoints appear in red
    ///   * the current source line is indicate by a bold blue line
    /// 
    /// </summary>
    public class CCodeTextBox : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Raised from txtBox_TextChanged for every change to the text, including those made by the
        /// Text setter and Paste.
        /// </summary>
        public event SourceChangeDelegate SourceChanged;
        private Label lblLineNumber;
        private RichTextBox txtBox;

        /// <summary>
        /// Line now marked bold blue; zero means no line is marked, and Step clears the old marker
        /// only when this is above zero.
        /// </summary>
        private int m_CurrentLine;
        /// <summary>
        /// Line the marker should be on; it differs from m_CurrentLine only after a Step made while
        /// the box was hidden.
        /// </summary>
        private int m_NextLine;
        /// <summary>
        /// True when the marked line was a breakpoint, so Step turns it red again once the blue
        /// marker leaves it.
        /// </summary>
        private bool m_AtBreakPoint;
        /// <summary>
        /// MovingToBreakPoint flag kept from a hidden Step and passed back to Step when the box
        /// becomes visible.
        /// </summary>
        private bool m_MovingToBreakPoint;
        // One bold font marks the current line at every step.
        private Font m_BoldFont = new Font(FontFamily.GenericMonospace, 12, FontStyle.Bold);

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public CCodeTextBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtBox = new System.Windows.Forms.RichTextBox();
            this.lblLineNumber = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtBox
            // 
            this.txtBox.AcceptsTab = true;
            this.txtBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtBox.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtBox.HideSelection = false;
            this.txtBox.Location = new System.Drawing.Point(0, 0);
            this.txtBox.Name = "txtBox";
            this.txtBox.Size = new System.Drawing.Size(168, 168);
            this.txtBox.TabIndex = 0;
            this.txtBox.Text = "";
            this.txtBox.WordWrap = false;
            this.txtBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtBox_MouseDown);
            this.txtBox.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
            this.txtBox.VisibleChanged += new System.EventHandler(this.txtBox_VisibleChanged);
            this.txtBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtBox_KeyUp);
            this.txtBox.SelectionChanged += new System.EventHandler(this.txtBox_SelectionChanged);
            this.txtBox.Enter += new System.EventHandler(this.txtBox_Enter);
            // 
            // lblLineNumber
            // 
            this.lblLineNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLineNumber.Location = new System.Drawing.Point(104, 176);
            this.lblLineNumber.Name = "lblLineNumber";
            this.lblLineNumber.Size = new System.Drawing.Size(56, 16);
            this.lblLineNumber.TabIndex = 27;
            this.Controls.Add(lblLineNumber);
            this.Controls.Add(txtBox);
            this.Name = "CCodeTextBox";
            this.Size = new System.Drawing.Size(168, 192);
            this.ResumeLayout(false);
        }
        #endregion

        //----------------------------------------------------------------------
        // Methods

        //----------------------------------------------------------------------
        // Clear


        public void Clear()
        {
            // Empties the text but leaves m_CurrentLine and m_AtBreakPoint unchanged.
            txtBox.Clear();
        }

        //----------------------------------------------------------------------
        // ToggleBreakPoint

        public void ToggleBreakPoint(int LineNumber)
        {
            SelectLine(LineNumber);
            // A line counts as a breakpoint only if its selection reads as red; any other colour,
            // including the blue of the current line, is replaced by red.
            if (txtBox.SelectionColor == Color.Red)
            {
                txtBox.SelectionColor = Color.Black;
            }
            else
            {
                txtBox.SelectionColor = Color.Red;
            }
            // Collapses the selection to the start of the line; HideSelection is false, so
            // otherwise the line would stay highlighted.
            txtBox.SelectionLength = 0;
        }

        //----------------------------------------------------------------------
        // RemoveAllBreakPoints

        public void RemoveAllBreakPoints()
        {
            txtBox.SelectAll();
            // Resetting every character to black and the box font also removes the current-line
            // marker, but the marker fields keep their values.
            txtBox.SelectionColor = Color.Black;
            txtBox.SelectionFont = txtBox.Font;
            txtBox.SelectionLength = 0;
        }

        //----------------------------------------------------------------------
        // Properties

        //----------------------------------------------------------------------
        // ReadOnly

        public bool ReadOnly
        {
            get { return txtBox.ReadOnly; }
            set
            {
                txtBox.ReadOnly = value;
            }
        }

        public override bool Focused
        {
            get
            {
                // Reports the inner box's focus, which is where the keyboard focus goes.
                return txtBox.Focused;
            }
        }

        //----------------------------------------------------------------------
        // Text

        public override string Text
        {
            set
            {
                // After the Replace the text holds no '\r', but assigning twice can raise
                // TextChanged, and so SourceChanged, twice.
                txtBox.Text = value;

                // RTF control puts in extra characters following a file that was
                // just opened.  But the characters seems to always go away when
                // the source text changes.  So I fake it out by changing the
                // source every thime it is set.
                //
                txtBox.Text = txtBox.Text.Replace("\r", "");
            }

            get
            {
                return txtBox.Text;
            }
        }

        //------------------------------------------------------------
        // TextOfLine

        public String TextOfLine(int LineNumber)
        {
            string LineText = "";

            SelectLine(LineNumber);
            LineText = txtBox.SelectedText;
            txtBox.SelectionLength = 0;

            return LineText;
        }

        //------------------------------------------------------------
        // SelectLine

        // Select a specific line in the RTF
        public void SelectLine(int LineNumber)
        {
            txtBox.SelectionStart = CharactersBeforeLine(LineNumber);

            int SelectionLength = txtBox.Text.Substring(txtBox.SelectionStart).IndexOf("\n");
            if (SelectionLength == -1)
            {
                SelectionLength = txtBox.Text.Substring(txtBox.SelectionStart).Length;
            }
            txtBox.SelectionLength = SelectionLength;
        }

        //------------------------------------------------------------
        // LineNumberStartingWith

        public int LineNumberStartingWith(string text)
        {
            int LineNumber = CConstants.NOT_FOUND;
            // The earliest line that begins with text; this is a prefix match, so "LD" also finds
            // a line beginning "LDA".
            int StatementStart = txtBox.Text.IndexOf("\n" + text);
            int MemoryMapStart = txtBox.Text.IndexOf(CConstants.SYMBOL_TABLE_MARKER);

            // A match after the symbol table marker lies in the memory map, not in the program, so
            // only the first line is then tried; without the marker every match is in the program.
            if (StatementStart == CConstants.NOT_FOUND ||
                (MemoryMapStart != CConstants.NOT_FOUND && StatementStart > MemoryMapStart))
            {
                if (txtBox.Text.StartsWith(text, StringComparison.Ordinal))
                {
                    StatementStart = 0; // special case for first line of code
                }
                else
                {
                    StatementStart = CConstants.NOT_FOUND;
                }
            }
            else
            {
                // this adjusts for the character before the '\n'
                StatementStart++;
            }

            if (StatementStart != CConstants.NOT_FOUND)
            {
                txtBox.SelectionStart = StatementStart;
                LineNumber = LineNumberOfCarrot();
            }

            return LineNumber;
        }

        //------------------------------------------------------------
        // SelectLineStartingWith

        public void SelectLineStartingWith(string text)
        {
            int LineNumber = LineNumberStartingWith(text);
            if (LineNumber != CConstants.NOT_FOUND)
            {
                // Unlike the other methods, this leaves the whole line selected.
                SelectLine(LineNumber);
            }
        }

        //------------------------------------------------------------
        // Step

        public void Step(int ToLineNumber, bool MovingToBreakPoint)
        {
            if(txtBox.Visible)
            {
                // Remove the current line indicator and breakpoint indicator
                if (m_CurrentLine > 0)
                {
                    // Setting black also removes any breakpoint red, which the ToggleBreakPoint
                    // call below puts back.
                    SelectLine(m_CurrentLine);
                    txtBox.SelectionColor = Color.Black;
                    txtBox.SelectionFont = txtBox.Font;
                    txtBox.SelectionLength = 0;
                }

                if(m_AtBreakPoint)
                {
                    ToggleBreakPoint(m_CurrentLine);
                }

                // A line of zero or less removes the marker without placing a new one, and
                // m_CurrentLine keeps its old value.
                if (ToLineNumber > 0)
                {
                    // Add the current line indicator
                    SelectLine(ToLineNumber);
                    txtBox.SelectionFont = m_BoldFont;
                    txtBox.SelectionColor = Color.Blue;
                    txtBox.SelectionLength = 0;
                    m_CurrentLine = ToLineNumber;
                }

                // Saved so the next Step knows to turn this line red again.
                m_AtBreakPoint = MovingToBreakPoint;
                // Nothing is left to replay when the box is next shown.
                m_NextLine = m_CurrentLine;
            }
            else
            {

                // Only the last hidden Step is kept, and the old marker stays on screen until the
                // box is shown again.
                m_NextLine = ToLineNumber; 
                m_MovingToBreakPoint = MovingToBreakPoint;
            }
        }

        //------------------------------------------------------------
        // Cut

        public void Cut()
        {
            // Cut, Copy and Paste pass straight to the inner box's clipboard operations.
            txtBox.Cut();
        }

        //------------------------------------------------------------
        // Copy

        public void Copy()
        {
            txtBox.Copy();
        }

        //------------------------------------------------------------
        // Paste

        public void Paste()
        {
            txtBox.Paste();
        }

        //------------------------------------------------------------
        // LineNumberOfCarrot

        // count lines from beginning of text up to the carrot
        public int LineNumberOfCarrot()
        {
            int LineNumber = 1;
            int SelectionStart = txtBox.SelectionStart;
            // IndexOf(value, start, count) searches only characters before the caret, so each '\n'
            // before it adds one line.
            int NewlineAt = txtBox.Text.IndexOf("\n", 0, SelectionStart);
            string Text = txtBox.Text;

            while (NewlineAt != CConstants.NOT_FOUND)
            {
                LineNumber++;
                if (NewlineAt < Text.Length - 1)
                {
                    NewlineAt = Text.IndexOf("\n", NewlineAt + 1, SelectionStart - NewlineAt - 1);
                }
                else
                {
                    NewlineAt = -1;
                }
            }

            return LineNumber;
        }

        //----------------------------------------------------------------------
        // Private methods

        //------------------------------------------------------------
        // CharactersBeforeLine

        private int CharactersBeforeLine(int LineNumber)
        {
            int FirstPos = 0;
            int ThisLine = 1;

            String TextOfFile;
            TextOfFile = txtBox.Text;
            if (TextOfFile.Length > 0)
            {
                while (ThisLine < LineNumber)
                {
                    if (TextOfFile[FirstPos] == '\n')
                    {
                        ThisLine++;
                    }
                    FirstPos++;
                }
            }

            return FirstPos;
        }

        private void txtBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            UpdateLineNumber();
        }

        private void UpdateLineNumber()
        {
            // The label shows the caret's line, for example "Ln 3"; key, focus, mouse and
            // selection events all refresh it.
            lblLineNumber.Text = "Ln " + LineNumberOfCarrot().ToString();
        }

        private void txtBox_Enter(object sender, System.EventArgs e)
        {
            UpdateLineNumber();
        }

        private void txtBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UpdateLineNumber();
        }

        private void txtBox_SelectionChanged(object sender, System.EventArgs e)
        {
            UpdateLineNumber();
        }

        private void txtBox_TextChanged(object sender, System.EventArgs e)
        {
            // The check skips the call when nothing has subscribed.
            if (SourceChanged != null)
            {
                SourceChanged();
            }
        }

        private void txtBox_VisibleChanged(object sender, System.EventArgs e)
        {
            // A hidden Step is replayed only when its line differs from the marked one.
            if (txtBox.Visible && (m_CurrentLine != m_NextLine))
            {
                Step(m_NextLine, m_MovingToBreakPoint);
            }
        }

        public String[] Lines
        {
            // Lines as split by the inner box.
            get { return txtBox.Lines;  }
        }
    }
}
