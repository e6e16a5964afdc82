namespace Tiny
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

    /// <summary>
    /// A dialog to input the new value of memory in the Tiny Virtual Machine.
    /// </summary>
    public class CEditMemory : System.Windows.Forms.Form
    {
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtNewValue;
		private System.Windows.Forms.Label lblPrompt;

		private int    m_AddressToEdit;
		private int    m_NewInteger;
		private string m_NewString;
		private bool   m_IsNumeric;
		private System.Windows.Forms.RadioButton rdoInteger;
		private System.Windows.Forms.RadioButton rdoString;
		private System.ComponentModel.Container components = null;

		public CEditMemory( int AddressToEdit )
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_AddressToEdit = AddressToEdit;
			// Starts as Cancel so that closing the window by any other route reports no change.
			this.DialogResult = DialogResult.Cancel;

			m_NewString = "";
			m_NewInteger = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		}


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblPrompt = new System.Windows.Forms.Label();
			this.txtNewValue = new System.Windows.Forms.TextBox();
			this.rdoInteger = new System.Windows.Forms.RadioButton();
			this.rdoString = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			//
			// btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(304, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(304, 40);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			//
			// lblPrompt
			//
			this.lblPrompt.Location = new System.Drawing.Point(8, 40);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new System.Drawing.Size(272, 23);
			this.lblPrompt.TabIndex = 2;
			this.lblPrompt.Text = "New Contents For Address ";
			//
			// txtNewValue
			//
			this.txtNewValue.Location = new System.Drawing.Point(8, 72);
			this.txtNewValue.Name = "txtNewValue";
			this.txtNewValue.Size = new System.Drawing.Size(272, 20);
			this.txtNewValue.TabIndex = 0;
			//
			// rdoInteger
			//
			this.rdoInteger.Checked = true;
			this.rdoInteger.Location = new System.Drawing.Point(8, 8);
			this.rdoInteger.Name = "rdoInteger";
			this.rdoInteger.Size = new System.Drawing.Size(104, 24);
			this.rdoInteger.TabIndex = 3;
			this.rdoInteger.TabStop = true;
			this.rdoInteger.Text = "Integer";
			this.rdoInteger.CheckedChanged += new System.EventHandler(this.rdoInteger_CheckedChanged);
			//
			// rdoString
			//
			this.rdoString.Location = new System.Drawing.Point(128, 8);
			this.rdoString.Name = "rdoString";
			this.rdoString.Size = new System.Drawing.Size(104, 24);
			this.rdoString.TabIndex = 4;
			this.rdoString.Text = "String";
			this.rdoString.CheckedChanged += new System.EventHandler(this.rdoString_CheckedChanged);
			//
			// CEditMemory
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(394, 112);
			this.Controls.Add(this.rdoString);
			this.Controls.Add(this.rdoInteger);
			this.Controls.Add(this.txtNewValue);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CEditMemory";
			this.Text = "Edit Memory";
			this.Load += new System.EventHandler(this.CEditMemory_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// OK is set only with an accepted value, since setting it ends the modal dialog. When
			// input is rejected the dialog stays open.
			//
			// Determine if the user who selected the radio button for String or Integer
			//
			if ( rdoString.Checked )
			{
				// Text is taken as typed, with no length limit, and may be empty.
				m_NewString = txtNewValue.Text;
				m_IsNumeric = false;
				this.DialogResult = DialogResult.OK;
				this.Hide();
			}
			else
			{
				try
				{
					m_NewInteger = System.Convert.ToInt32( txtNewValue.Text );
					// IsNumeric is set before the range check, so an out-of-range value still
					// leaves IsNumeric true and NewInteger holding the rejected number until a
					// valid entry replaces it.
					m_IsNumeric = true;

					if ( m_NewInteger < CConstants.MIN_INTEGER ||
						 m_NewInteger > CConstants.MAX_INTEGER )
					{
						MessageBox.Show( this, "Integer values must be between " + 
							CConstants.MIN_INTEGER + " and " + 
							CConstants.MAX_INTEGER.ToString(),
							"Integer Out Of Range" );

					}
					else
					{
						this.DialogResult = DialogResult.OK;
						this.Hide();
					}
				}
				catch
				{
					// Empty, non-numeric or overflowing text makes Convert.ToInt32 throw, and
					// reports the same message as an out-of-range value.
					MessageBox.Show( this, "Integer values must be between " + 
						CConstants.MIN_INTEGER + " and " + 
						CConstants.MAX_INTEGER.ToString(),
						"Integer Out Of Range" );
				}
			}
		}

		private void CEditMemory_Load(object sender, System.EventArgs e)
		{
			// The address is zero-padded to three digits, enough for MAX_ADDRESS 899; for example,
			// 7 shows as 007.
			lblPrompt.Text = lblPrompt.Text + " " + m_AddressToEdit.ToString().PadLeft(3, '0');
		}

		private void rdoString_CheckedChanged(object sender, System.EventArgs e)
		{
			txtNewValue.Focus();
		}

		private void rdoInteger_CheckedChanged(object sender, System.EventArgs e)
		{
			txtNewValue.Focus();
		}

		/// <summary>
		/// Get the integer value entered by the user.
		/// </summary>
		public int NewInteger
		{
			get
			{
				return m_NewInteger;
			}
		}

		/// <summary>
		/// Get the string value entered by the user.
		/// </summary>
		public string NewString
		{
			get
			{
				return m_NewString;
			}
		}

		/// <summary>
		/// Was the value entered by the user numeric ( can be converted to an Integer ).
		/// </summary>
		public bool IsNumeric
		{
			get
			{
				return m_IsNumeric;
			}
		}
	}
}
