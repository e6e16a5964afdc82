/*
 * A modal dialog for editing five register values (ACC, PC, SP, BP, IR). The constructor copies
 * the values in and shows them in the text boxes. OK runs the validators, and each one writes its
 * parsed value back to its field only if the value is in range. The form closes with OK only when
 * every check passes, and the caller then reads the properties. Cancel closes through the button's
 * DialogResult and leaves validation unrun.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tiny
{
	/// <summary>
	/// Summary description for FormEditRegisters.
	/// </summary>
	public class FormEditRegisters : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtAccumulator;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblBP;
		private System.Windows.Forms.TextBox txtPC;
		private System.Windows.Forms.TextBox txtSP;
		private System.Windows.Forms.TextBox txtIR;
		private System.Windows.Forms.TextBox txtBP;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// The constructor sets these from its arguments, and only a validator that accepts its box
		/// replaces one, so they are what the properties return.
		/// </summary>
		int m_ACC;
		int m_PC;
		int m_SP;
		int m_BP;
		int m_IR;
		public FormEditRegisters( int ACC, int PC, int SP, int BP, int IR )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_ACC = ACC;
			m_PC = PC;
			m_SP = SP;
			m_BP = BP;
			m_IR = IR;
			// UpdateGUI must run after InitializeComponent, because the text boxes it fills are
			// created there.
			UpdateGUI();

		}//contructor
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
			this.txtAccumulator = new System.Windows.Forms.TextBox();
			this.txtPC = new System.Windows.Forms.TextBox();
			this.txtSP = new System.Windows.Forms.TextBox();
			this.txtIR = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblBP = new System.Windows.Forms.Label();
			this.txtBP = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtAccumulator
			// 
			this.txtAccumulator.Location = new System.Drawing.Point(136, 16);
			this.txtAccumulator.Name = "txtAccumulator";
			this.txtAccumulator.Size = new System.Drawing.Size(104, 20);
			this.txtAccumulator.TabIndex = 27;
			this.txtAccumulator.Text = "";
			// 
			// txtPC
			// 
			this.txtPC.Location = new System.Drawing.Point(136, 41);
			this.txtPC.Name = "txtPC";
			this.txtPC.Size = new System.Drawing.Size(104, 20);
			this.txtPC.TabIndex = 28;
			this.txtPC.Text = "";
			// 
			// txtSP
			// 
			this.txtSP.Location = new System.Drawing.Point(136, 64);
			this.txtSP.Name = "txtSP";
			this.txtSP.Size = new System.Drawing.Size(104, 20);
			this.txtSP.TabIndex = 29;
			this.txtSP.Text = "";
			// 
			// txtIR
			// 
			this.txtIR.Location = new System.Drawing.Point(136, 117);
			this.txtIR.Name = "txtIR";
			this.txtIR.Size = new System.Drawing.Size(104, 20);
			this.txtIR.TabIndex = 30;
			this.txtIR.Text = "";
			this.txtIR.TextChanged += new System.EventHandler(this.txtIR_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 124);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(102, 13);
			this.label5.TabIndex = 34;
			this.label5.Text = "Instruction Register";
			this.label5.Click += new System.EventHandler(this.label5_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(67, 13);
			this.label1.TabIndex = 33;
			this.label1.Text = "Accumulator";
			this.label1.Click += new System.EventHandler(this.label1_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 63);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(93, 13);
			this.label4.TabIndex = 32;
			this.label4.Text = "Stack Pointer";
			this.label4.Click += new System.EventHandler(this.label4_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(93, 13);
			this.label3.TabIndex = 31;
			this.label3.Text = "Program Counter";
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(288, 16);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 35;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(288, 48);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 36;
			this.btnCancel.Text = "Cancel";
			// 
			// lblBP
			// 
			this.lblBP.AutoSize = true;
			this.lblBP.Location = new System.Drawing.Point(16, 93);
			this.lblBP.Name = "lblBP";
			this.lblBP.Size = new System.Drawing.Size(67, 13);
			this.lblBP.TabIndex = 37;
			this.lblBP.Text = "Base Pointer";
			this.lblBP.Click += new System.EventHandler(this.label2_Click);
			// 
			// txtBP
			// 
			this.txtBP.Location = new System.Drawing.Point(136, 90);
			this.txtBP.Name = "txtBP";
			this.txtBP.Size = new System.Drawing.Size(104, 20);
			this.txtBP.TabIndex = 38;
			this.txtBP.Text = "";
			this.txtBP.TextChanged += new System.EventHandler(this.textBP_TextChanged);
			// 
			// FormEditRegisters
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 146);
			this.Controls.Add(this.lblBP);
			this.Controls.Add(this.txtBP);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtIR);
			this.Controls.Add(this.txtSP);
			this.Controls.Add(this.txtPC);
			this.Controls.Add(this.txtAccumulator);
			this.Name = "FormEditRegisters";
			this.Text = "Edit Registers";
			this.Load += new System.EventHandler(this.FormEditRegisters_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public int ACC
		{
			get { return m_ACC; }
		}//ACC
		
		public int SP
		{
			get { return m_SP; }
		}//SP

		public int BP
		{
			get { return m_BP; }
		}//BP
	
		public int IR
		{
			get { return m_IR; }
		}//IR

		public int PC
		{
			get { return m_PC; }
		}//PC

		private void FormEditRegisters_Load(object sender, System.EventArgs e)
		{
		}//FormEditRegisters_Load

		private void UpdateGUI()
		{
			txtAccumulator.Text = m_ACC.ToString();
			txtPC.Text = m_PC.ToString();
			txtSP.Text = m_SP.ToString();
			txtBP.Text = m_BP.ToString();
			txtIR.Text = m_IR.ToString();
		}//UpdateGUI()

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The && chain runs the validators in the order ACC, PC, SP, BP, IR and stops at the
			// first one that fails. Later boxes are not parsed after a failure.
			if ( ValidateACC() && ValidatePC() && ValidateSP() && ValidateBP() && ValidateIR() )
			{
				DialogResult = DialogResult.OK;
				Hide();
			}//if
			else
			{
				// The dialog stays open here. Any register validated before the failing box has
				// already stored its new value in its field.
				MessageBox.Show( this, "Invalid data has been entered in one or more registers.", "Validation Error" );
			}//if
		}//btnOK_Click()
	
		private bool ValidateACC()
		{
			bool Valid = false;
			// Convert.ToInt32 throws on empty or non-numeric text and on values outside the int
			// range; the empty catch turns that into a false result and leaves the field
			// unchanged.
			try
			{
				int n = Convert.ToInt32( txtAccumulator.Text );
				// The lower bound is inclusive but the upper is exclusive, so MAX_INTEGER itself
				// is rejected.
				if ( n >= CConstants.MIN_INTEGER && n < CConstants.MAX_INTEGER )
				{
					Valid = true;
					m_ACC = n;
				}//if
			}
			catch
			{
			}
			return Valid;
		}//ValidateACC()
		private bool ValidateIR()
		{
			bool Valid = false;
			try
			{
			    int n = Convert.ToInt32( txtIR.Text );
				// The instruction register accepts zero up to, but not including, MAX_INTEGER;
				// negative values are rejected.
				if ( n >= 0 && n < CConstants.MAX_INTEGER )
				{
					Valid = true;
					m_IR = n;
				}//if
			}
			catch
			{
			}
			return Valid;
		}//ValidateIR()
		private bool ValidateSP()
		{
			bool Valid = false;
			try
			{
				int n = Convert.ToInt32( txtSP.Text );
				// SP and BP accept 0 through MEMORY_SIZE inclusive, while PC is limited to
				// MAX_ADDRESS.
				if ( n >= 0 && n <= CConstants.MEMORY_SIZE )
				{
					Valid = true;
					m_SP = n;
				}//if
			}
			catch
			{
			}
			return Valid;
		}//ValidateSP()

		private bool ValidateBP()
		{
			bool Valid = false;
			try
			{
				int n = Convert.ToInt32( txtBP.Text );
				if ( n >= 0 && n <= CConstants.MEMORY_SIZE )
				{
					Valid = true;
					m_BP = n;
				}//if
			}
			catch
			{
			}
			return Valid;
		}//ValidateBP()

		private bool ValidatePC()
		{
			bool Valid = false;
			try
			{
				int n = Convert.ToInt32( txtPC.Text );
				if ( n >= 0 && n <= CConstants.MAX_ADDRESS )
				{
					Valid = true;
					m_PC = n;
				}//if
			}
			catch
			{
			}
			return Valid;
		}//ValidatePC()

		private void label5_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label4_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label3_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void textBP_TextChanged(object sender, System.EventArgs e)
		{
			
		}

		private void txtIR_TextChanged(object sender, System.EventArgs e)
		{
		
		}
	}//FormEditRegisters
}//namespace Tiny
