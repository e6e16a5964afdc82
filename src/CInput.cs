/*
 * A small borderless, always-on-top input box that collects either a single key press or a line of
 * text ended by Enter. The key handler stores the result in m_Text, sets DialogResult to OK and
 * hides the form. Callers then read InputText, which trims the line unless one-character mode is
 * on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tiny
{
	/// <summary>
	/// Summary description for CInput.
	/// </summary>
	public class CInput : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;
		string m_Text;
		private System.Windows.Forms.TextBox txtInput;
		bool m_AcceptOneChar;
		public CInput( bool AcceptOneChar )
		{
			InitializeComponent();
			m_AcceptOneChar = AcceptOneChar;		
			// Closing the window without a key press leaves the input empty.
			m_Text = "";
		}//constructor
		
		public string InputText
		{
			get
			{
				// In one-character mode the stored key is returned untrimmed, so a typed space
				// stays a space; a typed line loses its surrounding white space.
				if ( m_AcceptOneChar )
				{
					return m_Text;
				}//if
				else
				{
					return m_Text.Trim();
				}//if
			}//get	
		}//InputText

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}//Dispose()

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtInput = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtInput
			// 
			this.txtInput.AcceptsReturn = true;
			this.txtInput.AcceptsTab = true;
			this.txtInput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtInput.Location = new System.Drawing.Point(0, 0);
			this.txtInput.Name = "txtInput";
			this.txtInput.TabIndex = 0;
			this.txtInput.Text = "";
			this.txtInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtInput_KeyPress);
			this.txtInput.TextChanged += new System.EventHandler(this.txtInput_TextChanged);
			this.txtInput.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtInput_KeyUp);
			// 
			// CInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(96, 16);
			this.Controls.Add(this.txtInput);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "CInput";
			this.TopMost = true;
			this.ResumeLayout(false);
		}//InitializeComponent()
		#endregion

		private void txtInput_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{

		}//txtInput_KeyUp()

		private void txtInput_TextChanged(object sender, System.EventArgs e)
		{
		
		}//txtInput_TextChanged()

		private void txtInput_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter is tested before the one-character case and marked handled so it is not
			// inserted into the box. In either mode it returns the box's text rather than a
			// carriage return.
			if ( e.KeyChar == '\r' )
			{
				e.Handled = true;
				m_Text = txtInput.Text;
				DialogResult = DialogResult.OK;
				Hide();
				return;
			}//if
			if ( m_AcceptOneChar )
			{
				m_Text = e.KeyChar.ToString();
				DialogResult = DialogResult.OK;
				Hide();
				return;
			}//if
		}
		
	}//CInput
}//namespace Tiny
