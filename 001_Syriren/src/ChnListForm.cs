/*
 * Lets the user manage ten saved channel profiles, either the TV set or the RD set as chosen by
 * IsTVProfile. Each profile is shown as a row with a check box, a name box, a reset button and a
 * prefecture and area combo pair. On Load the form fills every row from m_MainApp's settings, then
 * sets m_bInitDone so that combo change events fired during that fill are ignored. Row events pass
 * a zero-based row index to shared helpers: ClearChnList wipes a profile after a Yes/No prompt,
 * and the prefecture and area handlers store the new choice and reset every channel's guide name.
 * Close_button_Click writes the enable bits and names back and saves; the other edits change the
 * settings object in place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using DataPanel;
using NS_ManagedEagleDTV;

namespace Syriren
{
	/// <summary>
	/// Row n on screen (controls numbered n) is row index n-1 everywhere in the code, and that
	/// index is also the element used in ArrTVChnProfileList or ArrRDChnProfileList and the bit
	/// tested in the availability masks.
	/// </summary>
	public class ChnListForm : Form
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Select_checkBox1 is hidden in the designer, yet it is still read and written like the
		/// other nine when the form loads and closes.
		/// </summary>
		private CheckBox Select_checkBox1;
		private TextBox Name_textBox1;
		private Button Clear_button1;
		private Button Clear_button2;
		private TextBox Name_textBox2;
		private CheckBox Select_checkBox2;
		private Button Clear_button3;
		private TextBox Name_textBox3;
		private CheckBox Select_checkBox3;
		private Button Clear_button4;
		private TextBox Name_textBox4;
		private CheckBox Select_checkBox4;
		private Button Clear_button5;
		private TextBox Name_textBox5;
		private CheckBox Select_checkBox5;
		private Button Clear_button6;
		private TextBox Name_textBox6;
		private CheckBox Select_checkBox6;
		private Button Clear_button7;
		private TextBox Name_textBox7;
		private CheckBox Select_checkBox7;
		private Button Clear_button8;
		private TextBox Name_textBox8;
		private CheckBox Select_checkBox8;
		private Button Clear_button9;
		private TextBox Name_textBox9;
		private CheckBox Select_checkBox9;
		private Button Clear_button10;
		private TextBox Name_textBox10;
		private CheckBox Select_checkBox10;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label label7;
		private Label label8;
		private Label label9;
		private Label label10;
		private Button Close_button;
		/// <summary>
		/// Only Pref_comboBox1 and City_comboBox1 are visible and enabled in the designer layout;
		/// numbers 2 to 10 are hidden and disabled, but the update and change code still fills and
		/// handles all ten.
		/// </summary>
		private ComboBox Pref_comboBox1;
		private ComboBox Pref_comboBox2;
		private ComboBox Pref_comboBox3;
		private ComboBox Pref_comboBox4;
		private ComboBox Pref_comboBox5;
		private ComboBox Pref_comboBox6;
		private ComboBox Pref_comboBox7;
		private ComboBox Pref_comboBox8;
		private ComboBox Pref_comboBox9;
		private ComboBox Pref_comboBox10;
		private ComboBox City_comboBox1;
		private ComboBox City_comboBox2;
		private ComboBox City_comboBox3;
		private ComboBox City_comboBox4;
		private ComboBox City_comboBox5;
		private ComboBox City_comboBox6;
		private ComboBox City_comboBox7;
		private ComboBox City_comboBox8;
		private ComboBox City_comboBox9;
		private ComboBox City_comboBox10;
		private Label Pref_label;
		private Label City_label;

		/// <summary>
		/// Used only to centre this form over the parent when it loads, so it must be non-null by
		/// then.
		/// </summary>
		public SettingWndForm m_Parent;

		/// <summary>
		/// Holds the settings object (m_AppDBMgr.AppSet_Prop) that every read, reset and save in
		/// this form goes through.
		/// </summary>
		public MainApp m_MainApp       = null;

		/// <summary>
		/// Chooses between the TV and RD profile arrays and masks; read throughout loading, so it
		/// must be set before the form is shown.
		/// </summary>
		private bool m_bTVProfile      = true;

		/// <summary>
		/// Supplies the prefecture and area lists read from MainApp.TVPIXMLFileName.
		/// </summary>
		private TVPIXMLNavMgr m_TVPIMgr = new TVPIXMLNavMgr();

		/// <summary>
		/// Stays false while InitSetting fills the combos, so the SelectedIndexChanged events that
		/// filling raises do not count as user edits and reset guide names.
		/// </summary>
		private bool m_bInitDone;

		/// <summary>
		/// True while a confirmation prompt is being handled, so change events raised by the code's
		/// own selection updates skip the prompt.
		/// </summary>
		private bool m_bRequestCfmInPrgs;

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Puts the default name into all ten name boxes; InitSetting then overwrites each one with
		/// the stored profile name.
		/// </summary>
		private void InitGUI()
		{
			TextBox tmpTB = new TextBox();

			// Get_NameTextBox replaces tmpTB on every pass, so the TextBox created above is only a
			// placeholder.
			for (int idx = 0; idx < 10; idx++) {
				Get_NameTextBox(idx, ref tmpTB);

				tmpTB.Text = "新規プロファイル";
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.Select_checkBox1 = new System.Windows.Forms.CheckBox();
			this.Clear_button1 = new System.Windows.Forms.Button();
			this.Clear_button2 = new System.Windows.Forms.Button();
			this.Select_checkBox2 = new System.Windows.Forms.CheckBox();
			this.Clear_button3 = new System.Windows.Forms.Button();
			this.Select_checkBox3 = new System.Windows.Forms.CheckBox();
			this.Clear_button4 = new System.Windows.Forms.Button();
			this.Select_checkBox4 = new System.Windows.Forms.CheckBox();
			this.Clear_button5 = new System.Windows.Forms.Button();
			this.Select_checkBox5 = new System.Windows.Forms.CheckBox();
			this.Clear_button6 = new System.Windows.Forms.Button();
			this.Select_checkBox6 = new System.Windows.Forms.CheckBox();
			this.Clear_button7 = new System.Windows.Forms.Button();
			this.Select_checkBox7 = new System.Windows.Forms.CheckBox();
			this.Clear_button8 = new System.Windows.Forms.Button();
			this.Select_checkBox8 = new System.Windows.Forms.CheckBox();
			this.Clear_button9 = new System.Windows.Forms.Button();
			this.Select_checkBox9 = new System.Windows.Forms.CheckBox();
			this.Clear_button10 = new System.Windows.Forms.Button();
			this.Select_checkBox10 = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.Close_button = new System.Windows.Forms.Button();
			this.Name_textBox10 = new System.Windows.Forms.TextBox();
			this.Name_textBox9 = new System.Windows.Forms.TextBox();
			this.Name_textBox8 = new System.Windows.Forms.TextBox();
			this.Name_textBox7 = new System.Windows.Forms.TextBox();
			this.Name_textBox6 = new System.Windows.Forms.TextBox();
			this.Name_textBox5 = new System.Windows.Forms.TextBox();
			this.Name_textBox4 = new System.Windows.Forms.TextBox();
			this.Name_textBox3 = new System.Windows.Forms.TextBox();
			this.Name_textBox2 = new System.Windows.Forms.TextBox();
			this.Name_textBox1 = new System.Windows.Forms.TextBox();
			this.Pref_comboBox1 = new System.Windows.Forms.ComboBox();
			this.Pref_comboBox2 = new System.Windows.Forms.ComboBox();
			this.Pref_comboBox3 = new System.Windows.Forms.ComboBox();
			this.Pref_comboBox4 = new System.Windows.Forms.ComboBox();
			this.Pref_comboBox5 = new System.Windows.Forms.ComboBox();
			this.Pref_comboBox6 = new System.Windows.Forms.ComboBox();
			this.Pref_comboBox7 = new System.Windows.Forms.ComboBox();
			this.Pref_comboBox8 = new System.Windows.Forms.ComboBox();
			this.Pref_comboBox9 = new System.Windows.Forms.ComboBox();
			this.Pref_comboBox10 = new System.Windows.Forms.ComboBox();
			this.City_comboBox1 = new System.Windows.Forms.ComboBox();
			this.City_comboBox2 = new System.Windows.Forms.ComboBox();
			this.City_comboBox3 = new System.Windows.Forms.ComboBox();
			this.City_comboBox4 = new System.Windows.Forms.ComboBox();
			this.City_comboBox5 = new System.Windows.Forms.ComboBox();
			this.City_comboBox6 = new System.Windows.Forms.ComboBox();
			this.City_comboBox7 = new System.Windows.Forms.ComboBox();
			this.City_comboBox8 = new System.Windows.Forms.ComboBox();
			this.City_comboBox9 = new System.Windows.Forms.ComboBox();
			this.City_comboBox10 = new System.Windows.Forms.ComboBox();
			this.Pref_label = new System.Windows.Forms.Label();
			this.City_label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Select_checkBox1
			// 
			this.Select_checkBox1.AutoSize = true;
			this.Select_checkBox1.Location = new System.Drawing.Point(28, 12);
			this.Select_checkBox1.Name = "Select_checkBox1";
			this.Select_checkBox1.Size = new System.Drawing.Size(15, 14);
			this.Select_checkBox1.TabIndex = 0;
			this.Select_checkBox1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.Select_checkBox1.UseVisualStyleBackColor = true;
			this.Select_checkBox1.Visible = false;
			// 
			// Clear_button1
			// 
			this.Clear_button1.Location = new System.Drawing.Point(264, 8);
			this.Clear_button1.Name = "Clear_button1";
			this.Clear_button1.Size = new System.Drawing.Size(60, 23);
			this.Clear_button1.TabIndex = 20;
			this.Clear_button1.Text = "リセット";
			this.Clear_button1.UseVisualStyleBackColor = true;
			this.Clear_button1.Click += new System.EventHandler(this.Clear_button1_Click);
			// 
			// Clear_button2
			// 
			this.Clear_button2.Location = new System.Drawing.Point(264, 64);
			this.Clear_button2.Name = "Clear_button2";
			this.Clear_button2.Size = new System.Drawing.Size(60, 23);
			this.Clear_button2.TabIndex = 21;
			this.Clear_button2.Text = "リセット";
			this.Clear_button2.UseVisualStyleBackColor = true;
			this.Clear_button2.Click += new System.EventHandler(this.Clear_button2_Click);
			// 
			// Select_checkBox2
			// 
			this.Select_checkBox2.AutoSize = true;
			this.Select_checkBox2.Location = new System.Drawing.Point(28, 68);
			this.Select_checkBox2.Name = "Select_checkBox2";
			this.Select_checkBox2.Size = new System.Drawing.Size(15, 14);
			this.Select_checkBox2.TabIndex = 2;
			this.Select_checkBox2.UseVisualStyleBackColor = true;
			// 
			// Clear_button3
			// 
			this.Clear_button3.Location = new System.Drawing.Point(264, 89);
			this.Clear_button3.Name = "Clear_button3";
			this.Clear_button3.Size = new System.Drawing.Size(60, 23);
			this.Clear_button3.TabIndex = 22;
			this.Clear_button3.Text = "リセット";
			this.Clear_button3.UseVisualStyleBackColor = true;
			this.Clear_button3.Click += new System.EventHandler(this.Clear_button3_Click);
			// 
			// Select_checkBox3
			// 
			this.Select_checkBox3.AutoSize = true;
			this.Select_checkBox3.Location = new System.Drawing.Point(28, 93);
			this.Select_checkBox3.Name = "Select_checkBox3";
			this.Select_checkBox3.Size = new System.Drawing.Size(15, 14);
			this.Select_checkBox3.TabIndex = 4;
			this.Select_checkBox3.UseVisualStyleBackColor = true;
			// 
			// Clear_button4
			// 
			this.Clear_button4.Location = new System.Drawing.Point(264, 114);
			this.Clear_button4.Name = "Clear_button4";
			this.Clear_button4.Size = new System.Drawing.Size(60, 23);
			this.Clear_button4.TabIndex = 23;
			this.Clear_button4.Text = "リセット";
			this.Clear_button4.UseVisualStyleBackColor = true;
			this.Clear_button4.Click += new System.EventHandler(this.Clear_button4_Click);
			// 
			// Select_checkBox4
			// 
			this.Select_checkBox4.AutoSize = true;
			this.Select_checkBox4.Location = new System.Drawing.Point(28, 118);
			this.Select_checkBox4.Name = "Select_checkBox4";
			this.Select_checkBox4.Size = new System.Drawing.Size(15, 14);
			this.Select_checkBox4.TabIndex = 6;
			this.Select_checkBox4.UseVisualStyleBackColor = true;
			// 
			// Clear_button5
			// 
			this.Clear_button5.Location = new System.Drawing.Point(264, 139);
			this.Clear_button5.Name = "Clear_button5";
			this.Clear_button5.Size = new System.Drawing.Size(60, 23);
			this.Clear_button5.TabIndex = 24;
			this.Clear_button5.Text = "リセット";
			this.Clear_button5.UseVisualStyleBackColor = true;
			this.Clear_button5.Click += new System.EventHandler(this.Clear_button5_Click);
			// 
			// Select_checkBox5
			// 
			this.Select_checkBox5.AutoSize = true;
			this.Select_checkBox5.Location = new System.Drawing.Point(28, 143);
			this.Select_checkBox5.Name = "Select_checkBox5";
			this.Select_checkBox5.Size = new System.Drawing.Size(15, 14);
			this.Select_checkBox5.TabIndex = 8;
			this.Select_checkBox5.UseVisualStyleBackColor = true;
			// 
			// Clear_button6
			// 
			this.Clear_button6.Location = new System.Drawing.Point(264, 164);
			this.Clear_button6.Name = "Clear_button6";
			this.Clear_button6.Size = new System.Drawing.Size(60, 23);
			this.Clear_button6.TabIndex = 25;
			this.Clear_button6.Text = "リセット";
			this.Clear_button6.UseVisualStyleBackColor = true;
			this.Clear_button6.Click += new System.EventHandler(this.Clear_button6_Click);
			// 
			// Select_checkBox6
			// 
			this.Select_checkBox6.AutoSize = true;
			this.Select_checkBox6.Location = new System.Drawing.Point(28, 168);
			this.Select_checkBox6.Name = "Select_checkBox6";
			this.Select_checkBox6.Size = new System.Drawing.Size(15, 14);
			this.Select_checkBox6.TabIndex = 10;
			this.Select_checkBox6.UseVisualStyleBackColor = true;
			// 
			// Clear_button7
			// 
			this.Clear_button7.Location = new System.Drawing.Point(264, 189);
			this.Clear_button7.Name = "Clear_button7";
			this.Clear_button7.Size = new System.Drawing.Size(60, 23);
			this.Clear_button7.TabIndex = 26;
			this.Clear_button7.Text = "リセット";
			this.Clear_button7.UseVisualStyleBackColor = true;
			this.Clear_button7.Click += new System.EventHandler(this.Clear_button7_Click);
			// 
			// Select_checkBox7
			// 
			this.Select_checkBox7.AutoSize = true;
			this.Select_checkBox7.Location = new System.Drawing.Point(28, 193);
			this.Select_checkBox7.Name = "Select_checkBox7";
			this.Select_checkBox7.Size = new System.Drawing.Size(15, 14);
			this.Select_checkBox7.TabIndex = 12;
			this.Select_checkBox7.UseVisualStyleBackColor = true;
			// 
			// Clear_button8
			// 
			this.Clear_button8.Location = new System.Drawing.Point(264, 214);
			this.Clear_button8.Name = "Clear_button8";
			this.Clear_button8.Size = new System.Drawing.Size(60, 23);
			this.Clear_button8.TabIndex = 27;
			this.Clear_button8.Text = "リセット";
			this.Clear_button8.UseVisualStyleBackColor = true;
			this.Clear_button8.Click += new System.EventHandler(this.Clear_button8_Click);
			// 
			// Select_checkBox8
			// 
			this.Select_checkBox8.AutoSize = true;
			this.Select_checkBox8.Location = new System.Drawing.Point(28, 218);
			this.Select_checkBox8.Name = "Select_checkBox8";
			this.Select_checkBox8.Size = new System.Drawing.Size(15, 14);
			this.Select_checkBox8.TabIndex = 14;
			this.Select_checkBox8.UseVisualStyleBackColor = true;
			// 
			// Clear_button9
			// 
			this.Clear_button9.Location = new System.Drawing.Point(264, 239);
			this.Clear_button9.Name = "Clear_button9";
			this.Clear_button9.Size = new System.Drawing.Size(60, 23);
			this.Clear_button9.TabIndex = 28;
			this.Clear_button9.Text = "リセット";
			this.Clear_button9.UseVisualStyleBackColor = true;
			this.Clear_button9.Click += new System.EventHandler(this.Clear_button9_Click);
			// 
			// Select_checkBox9
			// 
			this.Select_checkBox9.AutoSize = true;
			this.Select_checkBox9.Location = new System.Drawing.Point(28, 243);
			this.Select_checkBox9.Name = "Select_checkBox9";
			this.Select_checkBox9.Size = new System.Drawing.Size(15, 14);
			this.Select_checkBox9.TabIndex = 16;
			this.Select_checkBox9.UseVisualStyleBackColor = true;
			// 
			// Clear_button10
			// 
			this.Clear_button10.Location = new System.Drawing.Point(264, 264);
			this.Clear_button10.Name = "Clear_button10";
			this.Clear_button10.Size = new System.Drawing.Size(60, 23);
			this.Clear_button10.TabIndex = 29;
			this.Clear_button10.Text = "リセット";
			this.Clear_button10.UseVisualStyleBackColor = true;
			this.Clear_button10.Click += new System.EventHandler(this.Clear_button10_Click);
			// 
			// Select_checkBox10
			// 
			this.Select_checkBox10.AutoSize = true;
			this.Select_checkBox10.Location = new System.Drawing.Point(28, 268);
			this.Select_checkBox10.Name = "Select_checkBox10";
			this.Select_checkBox10.Size = new System.Drawing.Size(15, 14);
			this.Select_checkBox10.TabIndex = 18;
			this.Select_checkBox10.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(13, 12);
			this.label1.TabIndex = 30;
			this.label1.Text = "1.";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 93);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(13, 12);
			this.label2.TabIndex = 31;
			this.label2.Text = "3.";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(13, 12);
			this.label3.TabIndex = 32;
			this.label3.Text = "2.";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 118);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(13, 12);
			this.label4.TabIndex = 33;
			this.label4.Text = "4.";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 143);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(13, 12);
			this.label5.TabIndex = 34;
			this.label5.Text = "5.";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 168);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(13, 12);
			this.label6.TabIndex = 35;
			this.label6.Text = "6.";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 193);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(13, 12);
			this.label7.TabIndex = 36;
			this.label7.Text = "7.";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(6, 218);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(13, 12);
			this.label8.TabIndex = 37;
			this.label8.Text = "8.";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 243);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(13, 12);
			this.label9.TabIndex = 38;
			this.label9.Text = "9.";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(6, 268);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(19, 12);
			this.label10.TabIndex = 39;
			this.label10.Text = "10.";
			// 
			// Close_button
			// 
			this.Close_button.Location = new System.Drawing.Point(264, 293);
			this.Close_button.Name = "Close_button";
			this.Close_button.Size = new System.Drawing.Size(60, 23);
			this.Close_button.TabIndex = 40;
			this.Close_button.Text = "終了";
			this.Close_button.UseVisualStyleBackColor = true;
			this.Close_button.Click += new System.EventHandler(this.Close_button_Click);
			// 
			// Name_textBox10
			// 
			this.Name_textBox10.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name_textBox10.Location = new System.Drawing.Point(49, 265);
			this.Name_textBox10.Name = "Name_textBox10";
			this.Name_textBox10.Size = new System.Drawing.Size(209, 20);
			this.Name_textBox10.TabIndex = 19;
			this.Name_textBox10.Leave += new System.EventHandler(this.Name_textBox10_Leave);
			// 
			// Name_textBox9
			// 
			this.Name_textBox9.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name_textBox9.Location = new System.Drawing.Point(49, 240);
			this.Name_textBox9.Name = "Name_textBox9";
			this.Name_textBox9.Size = new System.Drawing.Size(209, 20);
			this.Name_textBox9.TabIndex = 17;
			this.Name_textBox9.Leave += new System.EventHandler(this.Name_textBox9_Leave);
			// 
			// Name_textBox8
			// 
			this.Name_textBox8.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name_textBox8.Location = new System.Drawing.Point(49, 215);
			this.Name_textBox8.Name = "Name_textBox8";
			this.Name_textBox8.Size = new System.Drawing.Size(209, 20);
			this.Name_textBox8.TabIndex = 15;
			this.Name_textBox8.Leave += new System.EventHandler(this.Name_textBox8_Leave);
			// 
			// Name_textBox7
			// 
			this.Name_textBox7.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name_textBox7.Location = new System.Drawing.Point(49, 190);
			this.Name_textBox7.Name = "Name_textBox7";
			this.Name_textBox7.Size = new System.Drawing.Size(209, 20);
			this.Name_textBox7.TabIndex = 13;
			this.Name_textBox7.Leave += new System.EventHandler(this.Name_textBox7_Leave);
			// 
			// Name_textBox6
			// 
			this.Name_textBox6.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name_textBox6.Location = new System.Drawing.Point(49, 165);
			this.Name_textBox6.Name = "Name_textBox6";
			this.Name_textBox6.Size = new System.Drawing.Size(209, 20);
			this.Name_textBox6.TabIndex = 11;
			this.Name_textBox6.Leave += new System.EventHandler(this.Name_textBox6_Leave);
			// 
			// Name_textBox5
			// 
			this.Name_textBox5.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name_textBox5.Location = new System.Drawing.Point(49, 140);
			this.Name_textBox5.Name = "Name_textBox5";
			this.Name_textBox5.Size = new System.Drawing.Size(209, 20);
			this.Name_textBox5.TabIndex = 9;
			this.Name_textBox5.Leave += new System.EventHandler(this.Name_textBox5_Leave);
			// 
			// Name_textBox4
			// 
			this.Name_textBox4.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name_textBox4.Location = new System.Drawing.Point(49, 115);
			this.Name_textBox4.Name = "Name_textBox4";
			this.Name_textBox4.Size = new System.Drawing.Size(209, 20);
			this.Name_textBox4.TabIndex = 7;
			this.Name_textBox4.Leave += new System.EventHandler(this.Name_textBox4_Leave);
			// 
			// Name_textBox3
			// 
			this.Name_textBox3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name_textBox3.Location = new System.Drawing.Point(49, 90);
			this.Name_textBox3.Name = "Name_textBox3";
			this.Name_textBox3.Size = new System.Drawing.Size(209, 20);
			this.Name_textBox3.TabIndex = 5;
			this.Name_textBox3.Leave += new System.EventHandler(this.Name_textBox3_Leave);
			// 
			// Name_textBox2
			// 
			this.Name_textBox2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name_textBox2.Location = new System.Drawing.Point(49, 65);
			this.Name_textBox2.Name = "Name_textBox2";
			this.Name_textBox2.Size = new System.Drawing.Size(209, 20);
			this.Name_textBox2.TabIndex = 3;
			this.Name_textBox2.Leave += new System.EventHandler(this.Name_textBox2_Leave);
			// 
			// Name_textBox1
			// 
			this.Name_textBox1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name_textBox1.Location = new System.Drawing.Point(49, 9);
			this.Name_textBox1.Name = "Name_textBox1";
			this.Name_textBox1.Size = new System.Drawing.Size(209, 20);
			this.Name_textBox1.TabIndex = 1;
			this.Name_textBox1.Leave += new System.EventHandler(this.Name_textBox1_Leave);
			// 
			// Pref_comboBox1
			// 
			this.Pref_comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Pref_comboBox1.FormattingEnabled = true;
			this.Pref_comboBox1.Location = new System.Drawing.Point(67, 34);
			this.Pref_comboBox1.Name = "Pref_comboBox1";
			this.Pref_comboBox1.Size = new System.Drawing.Size(69, 20);
			this.Pref_comboBox1.TabIndex = 41;
			this.Pref_comboBox1.SelectedIndexChanged += new System.EventHandler(this.Pref_comboBox1_SelectedIndexChanged);
			// 
			// Pref_comboBox2
			// 
			this.Pref_comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Pref_comboBox2.Enabled = false;
			this.Pref_comboBox2.FormattingEnabled = true;
			this.Pref_comboBox2.Location = new System.Drawing.Point(21, 291);
			this.Pref_comboBox2.Name = "Pref_comboBox2";
			this.Pref_comboBox2.Size = new System.Drawing.Size(69, 20);
			this.Pref_comboBox2.TabIndex = 42;
			this.Pref_comboBox2.Visible = false;
			this.Pref_comboBox2.SelectedIndexChanged += new System.EventHandler(this.Pref_comboBox2_SelectedIndexChanged);
			// 
			// Pref_comboBox3
			// 
			this.Pref_comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Pref_comboBox3.Enabled = false;
			this.Pref_comboBox3.FormattingEnabled = true;
			this.Pref_comboBox3.Location = new System.Drawing.Point(21, 291);
			this.Pref_comboBox3.Name = "Pref_comboBox3";
			this.Pref_comboBox3.Size = new System.Drawing.Size(69, 20);
			this.Pref_comboBox3.TabIndex = 43;
			this.Pref_comboBox3.Visible = false;
			this.Pref_comboBox3.SelectedIndexChanged += new System.EventHandler(this.Pref_comboBox3_SelectedIndexChanged);
			// 
			// Pref_comboBox4
			// 
			this.Pref_comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Pref_comboBox4.Enabled = false;
			this.Pref_comboBox4.FormattingEnabled = true;
			this.Pref_comboBox4.Location = new System.Drawing.Point(21, 291);
			this.Pref_comboBox4.Name = "Pref_comboBox4";
			this.Pref_comboBox4.Size = new System.Drawing.Size(69, 20);
			this.Pref_comboBox4.TabIndex = 44;
			this.Pref_comboBox4.Visible = false;
			this.Pref_comboBox4.SelectedIndexChanged += new System.EventHandler(this.Pref_comboBox4_SelectedIndexChanged);
			// 
			// Pref_comboBox5
			// 
			this.Pref_comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Pref_comboBox5.Enabled = false;
			this.Pref_comboBox5.FormattingEnabled = true;
			this.Pref_comboBox5.Location = new System.Drawing.Point(21, 291);
			this.Pref_comboBox5.Name = "Pref_comboBox5";
			this.Pref_comboBox5.Size = new System.Drawing.Size(69, 20);
			this.Pref_comboBox5.TabIndex = 45;
			this.Pref_comboBox5.Visible = false;
			this.Pref_comboBox5.SelectedIndexChanged += new System.EventHandler(this.Pref_comboBox5_SelectedIndexChanged);
			// 
			// Pref_comboBox6
			// 
			this.Pref_comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Pref_comboBox6.Enabled = false;
			this.Pref_comboBox6.FormattingEnabled = true;
			this.Pref_comboBox6.Location = new System.Drawing.Point(21, 291);
			this.Pref_comboBox6.Name = "Pref_comboBox6";
			this.Pref_comboBox6.Size = new System.Drawing.Size(69, 20);
			this.Pref_comboBox6.TabIndex = 46;
			this.Pref_comboBox6.Visible = false;
			this.Pref_comboBox6.SelectedIndexChanged += new System.EventHandler(this.Pref_comboBox6_SelectedIndexChanged);
			// 
			// Pref_comboBox7
			// 
			this.Pref_comboBox7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Pref_comboBox7.Enabled = false;
			this.Pref_comboBox7.FormattingEnabled = true;
			this.Pref_comboBox7.Location = new System.Drawing.Point(21, 291);
			this.Pref_comboBox7.Name = "Pref_comboBox7";
			this.Pref_comboBox7.Size = new System.Drawing.Size(69, 20);
			this.Pref_comboBox7.TabIndex = 47;
			this.Pref_comboBox7.Visible = false;
			this.Pref_comboBox7.SelectedIndexChanged += new System.EventHandler(this.Pref_comboBox7_SelectedIndexChanged);
			// 
			// Pref_comboBox8
			// 
			this.Pref_comboBox8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Pref_comboBox8.Enabled = false;
			this.Pref_comboBox8.FormattingEnabled = true;
			this.Pref_comboBox8.Location = new System.Drawing.Point(21, 291);
			this.Pref_comboBox8.Name = "Pref_comboBox8";
			this.Pref_comboBox8.Size = new System.Drawing.Size(69, 20);
			this.Pref_comboBox8.TabIndex = 48;
			this.Pref_comboBox8.Visible = false;
			this.Pref_comboBox8.SelectedIndexChanged += new System.EventHandler(this.Pref_comboBox8_SelectedIndexChanged);
			// 
			// Pref_comboBox9
			// 
			this.Pref_comboBox9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Pref_comboBox9.Enabled = false;
			this.Pref_comboBox9.FormattingEnabled = true;
			this.Pref_comboBox9.Location = new System.Drawing.Point(21, 291);
			this.Pref_comboBox9.Name = "Pref_comboBox9";
			this.Pref_comboBox9.Size = new System.Drawing.Size(69, 20);
			this.Pref_comboBox9.TabIndex = 49;
			this.Pref_comboBox9.Visible = false;
			this.Pref_comboBox9.SelectedIndexChanged += new System.EventHandler(this.Pref_comboBox9_SelectedIndexChanged);
			// 
			// Pref_comboBox10
			// 
			this.Pref_comboBox10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Pref_comboBox10.Enabled = false;
			this.Pref_comboBox10.FormattingEnabled = true;
			this.Pref_comboBox10.Location = new System.Drawing.Point(21, 291);
			this.Pref_comboBox10.Name = "Pref_comboBox10";
			this.Pref_comboBox10.Size = new System.Drawing.Size(69, 20);
			this.Pref_comboBox10.TabIndex = 50;
			this.Pref_comboBox10.Visible = false;
			this.Pref_comboBox10.SelectedIndexChanged += new System.EventHandler(this.Pref_comboBox10_SelectedIndexChanged);
			// 
			// City_comboBox1
			// 
			this.City_comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.City_comboBox1.FormattingEnabled = true;
			this.City_comboBox1.Location = new System.Drawing.Point(176, 34);
			this.City_comboBox1.Name = "City_comboBox1";
			this.City_comboBox1.Size = new System.Drawing.Size(82, 20);
			this.City_comboBox1.TabIndex = 51;
			this.City_comboBox1.SelectedIndexChanged += new System.EventHandler(this.City_comboBox1_SelectedIndexChanged);
			// 
			// City_comboBox2
			// 
			this.City_comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.City_comboBox2.Enabled = false;
			this.City_comboBox2.FormattingEnabled = true;
			this.City_comboBox2.Location = new System.Drawing.Point(8, 291);
			this.City_comboBox2.Name = "City_comboBox2";
			this.City_comboBox2.Size = new System.Drawing.Size(82, 20);
			this.City_comboBox2.TabIndex = 52;
			this.City_comboBox2.Visible = false;
			this.City_comboBox2.SelectedIndexChanged += new System.EventHandler(this.City_comboBox2_SelectedIndexChanged);
			// 
			// City_comboBox3
			// 
			this.City_comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.City_comboBox3.Enabled = false;
			this.City_comboBox3.FormattingEnabled = true;
			this.City_comboBox3.Location = new System.Drawing.Point(8, 291);
			this.City_comboBox3.Name = "City_comboBox3";
			this.City_comboBox3.Size = new System.Drawing.Size(82, 20);
			this.City_comboBox3.TabIndex = 53;
			this.City_comboBox3.Visible = false;
			this.City_comboBox3.SelectedIndexChanged += new System.EventHandler(this.City_comboBox3_SelectedIndexChanged);
			// 
			// City_comboBox4
			// 
			this.City_comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.City_comboBox4.Enabled = false;
			this.City_comboBox4.FormattingEnabled = true;
			this.City_comboBox4.Location = new System.Drawing.Point(8, 291);
			this.City_comboBox4.Name = "City_comboBox4";
			this.City_comboBox4.Size = new System.Drawing.Size(82, 20);
			this.City_comboBox4.TabIndex = 54;
			this.City_comboBox4.Visible = false;
			this.City_comboBox4.SelectedIndexChanged += new System.EventHandler(this.City_comboBox4_SelectedIndexChanged);
			// 
			// City_comboBox5
			// 
			this.City_comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.City_comboBox5.Enabled = false;
			this.City_comboBox5.FormattingEnabled = true;
			this.City_comboBox5.Location = new System.Drawing.Point(8, 291);
			this.City_comboBox5.Name = "City_comboBox5";
			this.City_comboBox5.Size = new System.Drawing.Size(82, 20);
			this.City_comboBox5.TabIndex = 55;
			this.City_comboBox5.Visible = false;
			this.City_comboBox5.SelectedIndexChanged += new System.EventHandler(this.City_comboBox5_SelectedIndexChanged);
			// 
			// City_comboBox6
			// 
			this.City_comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.City_comboBox6.Enabled = false;
			this.City_comboBox6.FormattingEnabled = true;
			this.City_comboBox6.Location = new System.Drawing.Point(8, 291);
			this.City_comboBox6.Name = "City_comboBox6";
			this.City_comboBox6.Size = new System.Drawing.Size(82, 20);
			this.City_comboBox6.TabIndex = 56;
			this.City_comboBox6.Visible = false;
			this.City_comboBox6.SelectedIndexChanged += new System.EventHandler(this.City_comboBox6_SelectedIndexChanged);
			// 
			// City_comboBox7
			// 
			this.City_comboBox7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.City_comboBox7.Enabled = false;
			this.City_comboBox7.FormattingEnabled = true;
			this.City_comboBox7.Location = new System.Drawing.Point(8, 291);
			this.City_comboBox7.Name = "City_comboBox7";
			this.City_comboBox7.Size = new System.Drawing.Size(82, 20);
			this.City_comboBox7.TabIndex = 57;
			this.City_comboBox7.Visible = false;
			this.City_comboBox7.SelectedIndexChanged += new System.EventHandler(this.City_comboBox7_SelectedIndexChanged);
			// 
			// City_comboBox8
			// 
			this.City_comboBox8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.City_comboBox8.Enabled = false;
			this.City_comboBox8.FormattingEnabled = true;
			this.City_comboBox8.Location = new System.Drawing.Point(8, 291);
			this.City_comboBox8.Name = "City_comboBox8";
			this.City_comboBox8.Size = new System.Drawing.Size(82, 20);
			this.City_comboBox8.TabIndex = 58;
			this.City_comboBox8.Visible = false;
			this.City_comboBox8.SelectedIndexChanged += new System.EventHandler(this.City_comboBox8_SelectedIndexChanged);
			// 
			// City_comboBox9
			// 
			this.City_comboBox9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.City_comboBox9.Enabled = false;
			this.City_comboBox9.FormattingEnabled = true;
			this.City_comboBox9.Location = new System.Drawing.Point(8, 291);
			this.City_comboBox9.Name = "City_comboBox9";
			this.City_comboBox9.Size = new System.Drawing.Size(82, 20);
			this.City_comboBox9.TabIndex = 59;
			this.City_comboBox9.Visible = false;
			this.City_comboBox9.SelectedIndexChanged += new System.EventHandler(this.City_comboBox9_SelectedIndexChanged);
			// 
			// City_comboBox10
			// 
			this.City_comboBox10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.City_comboBox10.Enabled = false;
			this.City_comboBox10.FormattingEnabled = true;
			this.City_comboBox10.Location = new System.Drawing.Point(8, 291);
			this.City_comboBox10.Name = "City_comboBox10";
			this.City_comboBox10.Size = new System.Drawing.Size(82, 20);
			this.City_comboBox10.TabIndex = 60;
			this.City_comboBox10.Visible = false;
			this.City_comboBox10.SelectedIndexChanged += new System.EventHandler(this.City_comboBox10_SelectedIndexChanged);
			// 
			// Pref_label
			// 
			this.Pref_label.AutoSize = true;
			this.Pref_label.Location = new System.Drawing.Point(49, 37);
			this.Pref_label.Name = "Pref_label";
			this.Pref_label.Size = new System.Drawing.Size(17, 12);
			this.Pref_label.TabIndex = 62;
			this.Pref_label.Text = "県";
			// 
			// City_label
			// 
			this.City_label.AutoSize = true;
			this.City_label.Location = new System.Drawing.Point(142, 37);
			this.City_label.Name = "City_label";
			this.City_label.Size = new System.Drawing.Size(30, 12);
			this.City_label.TabIndex = 63;
			this.City_label.Text = "エリア";
			// 
			// ChnListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(335, 338);
			this.ControlBox = false;
			this.Controls.Add(this.City_label);
			this.Controls.Add(this.Pref_label);
			this.Controls.Add(this.City_comboBox10);
			this.Controls.Add(this.City_comboBox9);
			this.Controls.Add(this.City_comboBox8);
			this.Controls.Add(this.City_comboBox7);
			this.Controls.Add(this.City_comboBox6);
			this.Controls.Add(this.City_comboBox5);
			this.Controls.Add(this.City_comboBox4);
			this.Controls.Add(this.City_comboBox3);
			this.Controls.Add(this.City_comboBox2);
			this.Controls.Add(this.City_comboBox1);
			this.Controls.Add(this.Pref_comboBox10);
			this.Controls.Add(this.Pref_comboBox9);
			this.Controls.Add(this.Pref_comboBox8);
			this.Controls.Add(this.Pref_comboBox7);
			this.Controls.Add(this.Pref_comboBox6);
			this.Controls.Add(this.Pref_comboBox5);
			this.Controls.Add(this.Pref_comboBox4);
			this.Controls.Add(this.Pref_comboBox3);
			this.Controls.Add(this.Pref_comboBox2);
			this.Controls.Add(this.Pref_comboBox1);
			this.Controls.Add(this.Close_button);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Clear_button10);
			this.Controls.Add(this.Name_textBox10);
			this.Controls.Add(this.Select_checkBox10);
			this.Controls.Add(this.Clear_button9);
			this.Controls.Add(this.Name_textBox9);
			this.Controls.Add(this.Select_checkBox9);
			this.Controls.Add(this.Clear_button8);
			this.Controls.Add(this.Name_textBox8);
			this.Controls.Add(this.Select_checkBox8);
			this.Controls.Add(this.Clear_button7);
			this.Controls.Add(this.Name_textBox7);
			this.Controls.Add(this.Select_checkBox7);
			this.Controls.Add(this.Clear_button6);
			this.Controls.Add(this.Name_textBox6);
			this.Controls.Add(this.Select_checkBox6);
			this.Controls.Add(this.Clear_button5);
			this.Controls.Add(this.Name_textBox5);
			this.Controls.Add(this.Select_checkBox5);
			this.Controls.Add(this.Clear_button4);
			this.Controls.Add(this.Name_textBox4);
			this.Controls.Add(this.Select_checkBox4);
			this.Controls.Add(this.Clear_button3);
			this.Controls.Add(this.Name_textBox3);
			this.Controls.Add(this.Select_checkBox3);
			this.Controls.Add(this.Clear_button2);
			this.Controls.Add(this.Name_textBox2);
			this.Controls.Add(this.Select_checkBox2);
			this.Controls.Add(this.Clear_button1);
			this.Controls.Add(this.Name_textBox1);
			this.Controls.Add(this.Select_checkBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChnListForm";
			this.Text = "プロファイル管理";
			this.Shown += new System.EventHandler(this.ChnListForm_Shown);
			this.Load += new System.EventHandler(this.ChnListForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Defaults to true; set it before the form loads, because InitSetting and every handler
		/// branch on it.
		/// </summary>
		public bool IsTVProfile
		{
			get { return m_bTVProfile; }
			set { m_bTVProfile = value; }
		}

		/// <summary>
		/// Maps a zero-based row index to its check box; any index outside 0 to 9 yields null.
		/// </summary>
		private void Get_SelectCheckBox(int iIndex, ref CheckBox item)
		{
			switch (iIndex) {
				case 0: item = Select_checkBox1; break;
				case 1: item = Select_checkBox2; break;
				case 2: item = Select_checkBox3; break;
				case 3: item = Select_checkBox4; break;
				case 4: item = Select_checkBox5; break;
				case 5: item = Select_checkBox6; break;
				case 6: item = Select_checkBox7; break;
				case 7: item = Select_checkBox8; break;
				case 8: item = Select_checkBox9; break;
				case 9: item = Select_checkBox10; break;
				default: item = null; break;
			}
		}

		private void Get_NameTextBox(int iIndex, ref TextBox item)
		{
			switch (iIndex) {
				case 0: item = Name_textBox1; break;
				case 1: item = Name_textBox2; break;
				case 2: item = Name_textBox3; break;
				case 3: item = Name_textBox4; break;
				case 4: item = Name_textBox5; break;
				case 5: item = Name_textBox6; break;
				case 6: item = Name_textBox7; break;
				case 7: item = Name_textBox8; break;
				case 8: item = Name_textBox9; break;
				case 9: item = Name_textBox10; break;
				default: item = null; break;
			}
		}

		/// <summary>
		/// Unlike the check box and name box lookups, an out-of-range index leaves item as the
		/// caller passed it, which in this form is always a new, unattached ComboBox.
		/// </summary>
		private void Get_PrefComboBox(int iIndex, ref ComboBox item)
		{
			switch (iIndex) {
				case 0: item = Pref_comboBox1; return;
				case 1: item = Pref_comboBox2; return;
				case 2: item = Pref_comboBox3; return;
				case 3: item = Pref_comboBox4; return;
				case 4: item = Pref_comboBox5; return;
				case 5: item = Pref_comboBox6; return;
				case 6: item = Pref_comboBox7; return;
				case 7: item = Pref_comboBox8; return;
				case 8: item = Pref_comboBox9; return;
				case 9: item = Pref_comboBox10; return;
			}
		}

		private void Get_CityComboBox(int iIndex, ref ComboBox item)
		{
			switch (iIndex) {
				case 0: item = City_comboBox1; return;
				case 1: item = City_comboBox2; return;
				case 2: item = City_comboBox3; return;
				case 3: item = City_comboBox4; return;
				case 4: item = City_comboBox5; return;
				case 5: item = City_comboBox6; return;
				case 6: item = City_comboBox7; return;
				case 7: item = City_comboBox8; return;
				case 8: item = City_comboBox9; return;
				case 9: item = City_comboBox10; return;
			}
		}

		private void Get_ClearButton(int iIndex, ref Button item)
		{
			switch (iIndex) {
				case 0: item = Clear_button1; break;
				case 1: item = Clear_button2; break;
				case 2: item = Clear_button3; break;
				case 3: item = Clear_button4; break;
				case 4: item = Clear_button5; break;
				case 5: item = Clear_button6; break;
				case 6: item = Clear_button7; break;
				case 7: item = Clear_button8; break;
				case 8: item = Clear_button9; break;
				case 9: item = Clear_button10; break;
				default: item = null; break;
			}
		}

		/// <summary>
		/// Clears one profile row after a Yes/No prompt; answering No leaves the settings and the
		/// controls untouched.
		/// </summary>
		private void ClearChnList(int iIndex)
		{
			if (MessageBox.Show("プロファイル情報を削除しますか？", "プロファイルの削除", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			if (iIndex > 0) {
				CheckBox tmpCB = new CheckBox();
				Get_SelectCheckBox(iIndex, ref tmpCB);
				if (tmpCB != null)
					tmpCB.Checked = false;
			}

			// Clearing the row's bit disables the profile; e.g. iIndex 3 gives 1 << 3 = 8, and the
			// mask becomes 0xFFFF - 8 = 0xFFF7, which clears bit 3 and keeps the other low 16
			// bits.
			if (m_bTVProfile) {
				// TV
				m_MainApp.m_AppDBMgr.AppSet_Prop.iAvailTVProfile &= 0xFFFF - (1 << iIndex);
				// Every one of the 99 channel slots is wiped, not just the first iChnInfoCount,
				// and then the count is set to zero.
				for (int ch = 0; ch < 99; ch++) {
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].ArrChnInfoList[ch].iRemokonChn = 0;
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].ArrChnInfoList[ch].iFreqChn    = 0;
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].ArrChnInfoList[ch].szChnName   = "";
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].ArrChnInfoList[ch].szDescription = "";
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].ArrChnInfoList[ch].szTVPIName    = "";
				}
				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].iChnInfoCount   = 0;
				// The name, prefecture and area go back to the same fixed defaults the form uses
				// for empty names, so a reset profile looks like a new one.
				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szProfileName   = "新規プロファイル";
				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPIPref      = "東京";
				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPICity      = "東京";
			} else {
				m_MainApp.m_AppDBMgr.AppSet_Prop.iAvailRDProfile &= 0xFFFF - (1 << iIndex);
				for (int ch = 0; ch < 99; ch++) {
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].ArrChnInfoList[ch].iRemokonChn = 0;
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].ArrChnInfoList[ch].iFreqChn    = 0;
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].ArrChnInfoList[ch].szChnName   = "";
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].ArrChnInfoList[ch].szDescription = "";
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].ArrChnInfoList[ch].szTVPIName    = "";
				}
				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].iChnInfoCount   = 0;
				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szProfileName   = "新規プロファイル";
				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPIPref      = "東京";
				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPICity      = "東京";
			}

			// The on-screen name is reset here as well because the name boxes are only written
			// back to the settings when the form closes.
			TextBox tmpNameTB = new TextBox();
			Get_NameTextBox(iIndex, ref tmpNameTB);
			if (tmpNameTB != null)
				tmpNameTB.Text = "新規プロファイル";

			// Refilling the combos makes them select the reset prefecture and area; in RD mode
			// these calls only disable them.
			UpdateTVPIPrefComboBox(iIndex);

			UpdateTVPICityComboBox(iIndex);
		}

		/// <summary>
		/// Both references are stored before the form loads, because the Load handler reads
		/// m_MainApp's settings and m_Parent's position.
		/// </summary>
		public ChnListForm(SettingWndForm parent, MainApp main)
		{
			m_Parent = parent;
			m_MainApp = main;

			InitializeComponent();
		}

		/// <summary>
		/// Copies the stored state of each of the ten profiles into its row, then fills all combos,
		/// and only after that marks initialisation as done.
		/// </summary>
		private void InitSetting()
		{
			CheckBox tmpCB      = new CheckBox();
			TextBox  tmpNameTB  = new TextBox();
			Button   tmpClearBT = new Button();

			for (int idx = 0; idx < 10; idx++) {
				Get_SelectCheckBox(idx, ref tmpCB);
				if (tmpCB != null) {
					if (m_bTVProfile) {
						// Bit idx of the availability mask sets the check box; e.g. a mask of 5
						// (binary 101) checks rows 1 and 3.
						if ((m_MainApp.m_AppDBMgr.AppSet_Prop.iAvailTVProfile & (1 << idx)) != 0)
							tmpCB.Checked = true;
						else
							tmpCB.Checked = false;
					} else {
						if ((m_MainApp.m_AppDBMgr.AppSet_Prop.iAvailRDProfile & (1 << idx)) != 0)
							tmpCB.Checked = true;
						else
							tmpCB.Checked = false;
					}
				}

				Get_NameTextBox(idx, ref tmpNameTB);
				if (tmpNameTB != null) {
					if (m_bTVProfile)
						tmpNameTB.Text = m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[idx].szProfileName;
					else
						tmpNameTB.Text = m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[idx].szProfileName;
				}

				Get_ClearButton(idx, ref tmpClearBT);
				// Reset buttons are enabled only for TV profiles, so ClearChnList's RD branch is
				// reached only if that changes.
				tmpClearBT.Enabled = m_bTVProfile;
			}

			UpdateTVPIPrefComboBox(-1);

			UpdateTVPICityComboBox(-1);

			m_bInitDone = true;
		}

		/// <summary>
		/// Refills the prefecture list of one row, or of all ten when iIndex is -1, and reselects
		/// the stored prefecture.
		/// </summary>
		private void UpdateTVPIPrefComboBox(int iIndex)
		{
			string[] arrPrefecture = null;
			int iSelIndex  = -1;

			// RD profiles get no prefecture choice; every combo and the label are disabled, and
			// their contents are left as they were.
			if (!m_bTVProfile) {
				for (int idx = 0; idx < 10; idx++) {
					ComboBox tmpPrefCB = new ComboBox();
					Get_PrefComboBox(idx, ref tmpPrefCB);
					tmpPrefCB.Enabled = false;
				}
				Pref_label.Enabled = false;
				return;
			}

			// If the prefecture list cannot be read, the combos keep their current items and
			// selection.
			if (!m_TVPIMgr.GetPrefectures(out arrPrefecture, MainApp.TVPIXMLFileName))
				return;

			if (iIndex == -1) {
				for (int idx = 0; idx < 10; idx++) {
					ComboBox tmpPrefCB = new ComboBox();
					Get_PrefComboBox(idx, ref tmpPrefCB);
					tmpPrefCB.Items.Clear();
					foreach (string Prefecture in arrPrefecture) {
						tmpPrefCB.Items.Add(Prefecture);
					}
					// The selection is matched by text; when the stored prefecture is not in the
					// list the combo is left with no selection after Items.Clear.
					iSelIndex = tmpPrefCB.Items.IndexOf(m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[idx].szTVPIPref);
					if (iSelIndex != -1)
						tmpPrefCB.SelectedIndex = iSelIndex;
				}
			} else {
				ComboBox tmpPrefCB = new ComboBox();
				Get_PrefComboBox(iIndex, ref tmpPrefCB);
				tmpPrefCB.Items.Clear();
				foreach (string Prefecture in arrPrefecture) {
					tmpPrefCB.Items.Add(Prefecture);
				}
				iSelIndex = tmpPrefCB.Items.IndexOf(m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPIPref);
				if (iSelIndex != -1)
					tmpPrefCB.SelectedIndex = iSelIndex;
			}
		}

		/// <summary>
		/// Refills the area list for one row, or for all ten when iIndex is -1, using the areas of
		/// that row's stored prefecture, and reselects the stored area.
		/// </summary>
		private void UpdateTVPICityComboBox(int iIndex)
		{
			string[] arrCity = null;
			int iSelIndex  = -1;

			if (!m_bTVProfile) {
				for (int idx = 0; idx < 10; idx++) {
					ComboBox tmpCityCB = new ComboBox();
					Get_CityComboBox(idx, ref tmpCityCB);
					tmpCityCB.Enabled = false;
				}
				City_label.Enabled = false;
				return;
			}

			if (iIndex == -1) {
				for (int idx = 0; idx < 10; idx++) {
					// A row whose prefecture yields no area list is skipped, leaving that combo's
					// previous items in place.
					if (!m_TVPIMgr.GetCities(m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[idx].szTVPIPref, out arrCity, MainApp.TVPIXMLFileName))
						continue;

					ComboBox tmpCityCB = new ComboBox();
					Get_CityComboBox(idx, ref tmpCityCB);
					tmpCityCB.Items.Clear();
					foreach (string City in arrCity) {
						tmpCityCB.Items.Add(City);
					}
					iSelIndex = tmpCityCB.Items.IndexOf(m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[idx].szTVPICity);
					if (iSelIndex != -1)
						tmpCityCB.SelectedIndex = iSelIndex;
				}
			} else {
				if (!m_TVPIMgr.GetCities(m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPIPref, out arrCity, MainApp.TVPIXMLFileName))
					return;

				ComboBox tmpCityCB = new ComboBox();
				Get_CityComboBox(iIndex, ref tmpCityCB);
				tmpCityCB.Items.Clear();
				foreach (string City in arrCity) {
					tmpCityCB.Items.Add(City);
				}
				iSelIndex = tmpCityCB.Items.IndexOf(m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPICity);
				if (iSelIndex != -1)
					tmpCityCB.SelectedIndex = iSelIndex;
			}
		}

		#region Event handler
		/// <summary>
		/// InitGUI runs before InitSetting so each name box gets the default text before the stored
		/// name replaces it.
		/// </summary>
		private void ChnListForm_Load(object sender, EventArgs e)
		{
			InitGUI();

			InitSetting();

			// Centres on the parent; e.g. a parent at X 100 with Width 600 and this form 340 wide
			// gives 100 + (300 - 170) = 230.
			this.Location = new Point(m_Parent.Location.X + (m_Parent.Width/2 - this.Width/2),
				m_Parent.Location.Y + (m_Parent.Height/2 - this.Height/2));
		}

		/// <summary>
		/// Saves and closes only if at least one profile is checked; otherwise it warns and the
		/// dialog stays open with nothing written.
		/// </summary>
		private void Close_button_Click(object sender, EventArgs e)
		{
			int     iIndex;
			int     iAvailProfile = 0;
			CheckBox tmpCB          = new CheckBox();
			TextBox  tmpNameTB      = new TextBox();
			bool     bCbChecked     = false;

			iIndex = 0;
			for ( ; iIndex < 10; iIndex++) {
				Get_SelectCheckBox(iIndex, ref tmpCB);
				if (tmpCB.Checked) {
					bCbChecked = true;
					break;
				}
			}
			if (!bCbChecked) {
				MessageBox.Show("有効なプロファイルが選択されていません", "エラー" , MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Rebuilds the availability mask from scratch; e.g. rows 1 and 3 checked give 1 | 4 =
			// 5, and every unchecked row's bit ends up cleared.
			for (iIndex = 0; iIndex < 10; iIndex++) {
				Get_SelectCheckBox(iIndex, ref tmpCB);
				if (tmpCB != null) {
					if (tmpCB.Checked)
						iAvailProfile = iAvailProfile | (1 << iIndex);

					Get_NameTextBox(iIndex, ref tmpNameTB);
					if (tmpNameTB != null) {
						// Names are written back for all ten rows, checked or not.
						if (m_bTVProfile)
							m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szProfileName = tmpNameTB.Text;
						else
							m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szProfileName = tmpNameTB.Text;
					}
				}
			}
			if (m_bTVProfile)
				m_MainApp.m_AppDBMgr.AppSet_Prop.iAvailTVProfile = iAvailProfile;
			else
				m_MainApp.m_AppDBMgr.AppSet_Prop.iAvailRDProfile = iAvailProfile;
			// Saving here also persists any reset, prefecture or area change already made in the
			// settings object while the dialog was open.
			m_MainApp.m_AppDBMgr.Save();

			this.Close();		
		}

		private void ChnListForm_Shown(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Each reset button passes its zero-based row index to ClearChnList.
		/// </summary>
		private void Clear_button1_Click(object sender, EventArgs e)
		{
			ClearChnList(0);
		}

		private void Clear_button2_Click(object sender, EventArgs e)
		{
			ClearChnList(1);
		}

		private void Clear_button3_Click(object sender, EventArgs e)
		{
			ClearChnList(2);
		}

		private void Clear_button4_Click(object sender, EventArgs e)
		{
			ClearChnList(3);
		}

		private void Clear_button5_Click(object sender, EventArgs e)
		{
			ClearChnList(4);
		}

		private void Clear_button6_Click(object sender, EventArgs e)
		{
			ClearChnList(5);
		}

		private void Clear_button7_Click(object sender, EventArgs e)
		{
			ClearChnList(6);
		}

		private void Clear_button8_Click(object sender, EventArgs e)
		{
			ClearChnList(7);
		}

		private void Clear_button9_Click(object sender, EventArgs e)
		{
			ClearChnList(8);
		}

		private void Clear_button10_Click(object sender, EventArgs e)
		{
			ClearChnList(9);
		}

		/// <summary>
		/// An emptied name box gets the default name back when it loses focus, so a blank name is
		/// not written on close.
		/// </summary>
		private void Name_textBox1_Leave(object sender, EventArgs e)
		{
			if (Name_textBox1.Text.Length == 0)
				Name_textBox1.Text = "新規プロファイル";
		}

		private void Name_textBox2_Leave(object sender, EventArgs e)
		{
			if (Name_textBox2.Text.Length == 0)
				Name_textBox2.Text = "新規プロファイル";
		}

		private void Name_textBox3_Leave(object sender, EventArgs e)
		{
			if (Name_textBox3.Text.Length == 0)
				Name_textBox3.Text = "新規プロファイル";
		}

		private void Name_textBox4_Leave(object sender, EventArgs e)
		{
			if (Name_textBox4.Text.Length == 0)
				Name_textBox4.Text = "新規プロファイル";
		}

		private void Name_textBox5_Leave(object sender, EventArgs e)
		{
			if (Name_textBox5.Text.Length == 0)
				Name_textBox5.Text = "新規プロファイル";
		}

		private void Name_textBox6_Leave(object sender, EventArgs e)
		{
			if (Name_textBox6.Text.Length == 0)
				Name_textBox6.Text = "新規プロファイル";
		}

		private void Name_textBox7_Leave(object sender, EventArgs e)
		{
			if (Name_textBox7.Text.Length == 0)
				Name_textBox7.Text = "新規プロファイル";
		}

		private void Name_textBox8_Leave(object sender, EventArgs e)
		{
			if (Name_textBox8.Text.Length == 0)
				Name_textBox8.Text = "新規プロファイル";
		}

		private void Name_textBox9_Leave(object sender, EventArgs e)
		{
			if (Name_textBox9.Text.Length == 0)
				Name_textBox9.Text = "新規プロファイル";
		}

		private void Name_textBox10_Leave(object sender, EventArgs e)
		{
			if (Name_textBox10.Text.Length == 0)
				Name_textBox10.Text = "新規プロファイル";
		}

		/// <summary>
		/// Applies a prefecture choice for row iIndex: it returns at once if the choice equals the
		/// stored one, and asks for confirmation only when the profile already has channels.
		/// </summary>
		private void OnPrefComboBoxSelectedIndexChanged(int iIndex)
		{
			if (!m_bInitDone)
				return;

			ComboBox tmpCityCB = new ComboBox();
			ComboBox tmpPrefCB = new ComboBox();

			Get_CityComboBox(iIndex, ref tmpCityCB);
			Get_PrefComboBox(iIndex, ref tmpPrefCB);

			if (m_bTVProfile) {
				if ((string)tmpPrefCB.SelectedItem == m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPIPref)
					return;

				if (m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPIPref !=
					(string)tmpPrefCB.SelectedItem &&
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].iChnInfoCount > 0 &&
					!m_bRequestCfmInPrgs) {
					m_bRequestCfmInPrgs = true;
					// Answering No puts both combos back to the stored values; the change event
					// that raises finds the stored prefecture again and returns early.
					if (MessageBox.Show("iEPG名はすべてリセットされます。\n\n変更しますか？", "県・エリアの変更", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
						tmpCityCB.SelectedItem = m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPICity;
						tmpPrefCB.SelectedItem = m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPIPref;

						m_bRequestCfmInPrgs = false;
						return;
					}
				}

				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPIPref = (string)tmpPrefCB.SelectedItem;

				// The area list must be reloaded for the new prefecture before the first area is
				// picked and stored, since the old areas no longer apply.
				UpdateTVPICityComboBox(iIndex);

				tmpCityCB.SelectedIndex = 0;
				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPICity = (string)tmpCityCB.SelectedItem;

				// All 99 channel guide names are set to the placeholder, because names matched
				// under the old region no longer apply.
				for (int ch = 0; ch < 99; ch++) {
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].ArrChnInfoList[ch].szTVPIName = "(なし)";
				}
			} else {
				if ((string)tmpPrefCB.SelectedItem == m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPIPref)
					return;

				if (m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPIPref !=
					(string)tmpPrefCB.SelectedItem &&
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].iChnInfoCount > 0 &&
					!m_bRequestCfmInPrgs) {
					m_bRequestCfmInPrgs = true;
					if (MessageBox.Show("iEPG名はすべてリセットされます。\n\n変更しますか？", "県・エリアの変更", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
						tmpCityCB.SelectedItem = m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPICity;
						tmpPrefCB.SelectedItem = m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPIPref;

						m_bRequestCfmInPrgs = false;
						return;
					}
				}

				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPIPref = (string)tmpPrefCB.SelectedItem;

				UpdateTVPICityComboBox(iIndex);

				tmpCityCB.SelectedIndex = 0;
				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPICity = (string)tmpCityCB.SelectedItem;

				for (int ch = 0; ch < 99; ch++) {
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].ArrChnInfoList[ch].szTVPIName = "(なし)";
				}
			}

			m_bRequestCfmInPrgs = false;
		}

		/// <summary>
		/// Same flow as the prefecture handler, but only the area changes, so no list reload is
		/// needed before the guide names are reset.
		/// </summary>
		private void OnCityComboBoxSelectedIndexChanged(int iIndex)
		{
			if (!m_bInitDone)
				return;

			ComboBox tmpCityCB = new ComboBox();

			Get_CityComboBox(iIndex, ref tmpCityCB);

			if (m_bTVProfile) {
				if ((string)tmpCityCB.SelectedItem == m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPICity)
					return;

				if (m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPICity !=
					(string)tmpCityCB.SelectedItem &&
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].iChnInfoCount > 0 &&
					!m_bRequestCfmInPrgs) {
					m_bRequestCfmInPrgs = true;
					// On No, only the area combo is put back to the stored value; the prefecture
					// is not touched.
					if (MessageBox.Show("iEPG名はすべてリセットされます。\n\n変更しますか？", "県・エリアの変更", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
						tmpCityCB.SelectedItem = m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPICity;

						m_bRequestCfmInPrgs = false;
						return;
					}
				}

				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].szTVPICity = (string)tmpCityCB.SelectedItem;

				for (int ch = 0; ch < 99; ch++) {
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[iIndex].ArrChnInfoList[ch].szTVPIName = "(なし)";
				}
			} else {
				if ((string)tmpCityCB.SelectedItem == m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPICity)
					return;

				if (m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPICity !=
					(string)tmpCityCB.SelectedItem &&
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].iChnInfoCount > 0 &&
					!m_bRequestCfmInPrgs) {
					m_bRequestCfmInPrgs = true;
					if (MessageBox.Show("iEPG名はすべてリセットされます。\n\n変更しますか？", "県・エリアの変更", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
						tmpCityCB.SelectedItem = m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPICity;

						m_bRequestCfmInPrgs = false;
						return;
					}
				}

				m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].szTVPICity = (string)tmpCityCB.SelectedItem;

				for (int ch = 0; ch < 99; ch++) {
					m_MainApp.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[iIndex].ArrChnInfoList[ch].szTVPIName = "(なし)";
				}
			}

			// Cleared on every path that gets past the early returns, so the next user change is
			// prompted again.
			m_bRequestCfmInPrgs = false;
		}

		/// <summary>
		/// Each prefecture combo passes its zero-based row index to the shared handler.
		/// </summary>
		private void Pref_comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPrefComboBoxSelectedIndexChanged(0);
		}
		private void Pref_comboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPrefComboBoxSelectedIndexChanged(1);
		}
		private void Pref_comboBox3_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPrefComboBoxSelectedIndexChanged(2);
		}
		private void Pref_comboBox4_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPrefComboBoxSelectedIndexChanged(3);
		}
		private void Pref_comboBox5_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPrefComboBoxSelectedIndexChanged(4);
		}
		private void Pref_comboBox6_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPrefComboBoxSelectedIndexChanged(5);
		}
		private void Pref_comboBox7_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPrefComboBoxSelectedIndexChanged(6);
		}
		private void Pref_comboBox8_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPrefComboBoxSelectedIndexChanged(7);
		}
		private void Pref_comboBox9_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPrefComboBoxSelectedIndexChanged(8);
		}
		private void Pref_comboBox10_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPrefComboBoxSelectedIndexChanged(9);
		}

		/// <summary>
		/// Each area combo passes its zero-based row index to the shared handler.
		/// </summary>
		private void City_comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnCityComboBoxSelectedIndexChanged(0);
		}
		private void City_comboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnCityComboBoxSelectedIndexChanged(1);
		}
		private void City_comboBox3_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnCityComboBoxSelectedIndexChanged(2);
		}
		private void City_comboBox4_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnCityComboBoxSelectedIndexChanged(3);
		}
		private void City_comboBox5_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnCityComboBoxSelectedIndexChanged(4);
		}
		private void City_comboBox6_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnCityComboBoxSelectedIndexChanged(5);
		}
		private void City_comboBox7_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnCityComboBoxSelectedIndexChanged(6);
		}
		private void City_comboBox8_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnCityComboBoxSelectedIndexChanged(7);
		}
		private void City_comboBox9_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnCityComboBoxSelectedIndexChanged(8);
		}
		private void City_comboBox10_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnCityComboBoxSelectedIndexChanged(9);
		}
		
		#endregion
	}
}
