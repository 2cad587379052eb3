/*
 * Manages the quiz questions of one topic in a window with three tabs: one lists them read-only
 * with a preview and a delete button, one adds a question, and one edits a question. Every
 * database step goes through a QuizQuestionManager built fresh from the directory captured at
 * construction. A chosen picture is copied into the question images folder under that directory,
 * and only its file name is stored. Loading fills the QuizQuestion table of a DataSet, which is
 * bound to the view grid or the edit grid, and moving to a row copies its text, answer letter and
 * picture into the panes beside that grid. The caller sets topicID and currentTab before the form
 * loads, and switching to the view or edit tab reloads that tab's grid so changes made on the
 * other tabs appear.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace syneTix
{
	/// <summary>
	/// The grids' DataSource is the only copy of the loaded rows, and each handler reads the rows
	/// back from there. topicID and currentDirectory are the only other state the handlers share.
	/// </summary>
	public class QuizQuestionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage ViewQuizQuestion;
		private System.Windows.Forms.TabPage AddQuestions;
		private System.Windows.Forms.TabPage EditQuestions;
		/// <summary>
		/// One dialog serves both Browse buttons, the add tab's and the edit tab's, so it keeps
		/// whichever file was picked last.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Button PreviewQuestion;
		private System.Windows.Forms.Button AddQuestion;
		private System.Windows.Forms.Button BrowseQuestionImage;
		/// <summary>
		/// Holds the full source path of a new question's picture, typed in or filled by Browse.
		/// Only its file-name part is stored with the question.
		/// </summary>
		private System.Windows.Forms.TextBox questionImage;
		
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		
		private string currentDirectory = null;
		/// <summary>
		/// Must be set before the form loads; every query and the grid caption use it.
		/// </summary>
		public string topicID;
		
		/// <summary>
		/// Read only when the form loads: 0 opens the view tab, 1 opens the add tab.
		/// </summary>
		public int currentTab;

		/// <summary>
		/// Pages are added in the order view, add, edit, which gives them the indexes 0, 1 and 2
		/// that the Load and SelectedIndexChanged handlers switch on.
		/// </summary>
		private TabControl questionsTabControl;
		private System.Windows.Forms.PictureBox viewQuestionImage;
		private System.Windows.Forms.RichTextBox viewQuestion;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Its MappingName matches the QuizQuestion table, so on the view grid it replaces the
		/// default columns with these six read-only ones.
		/// </summary>
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.PictureBox addQuestionImage;
		private System.Windows.Forms.RichTextBox addQuestionText;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.RichTextBox editQuestion;
		private System.Windows.Forms.PictureBox editQuestionImage;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button SubmitChanges;
		private System.Windows.Forms.TextBox editQuestionImagePath;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Button EditBrowseQuestionImage;
		/// <summary>
		/// radioButton1 to radioButton5 sit in the edit tab's answer group and radioButton6 to
		/// radioButton10 sit in the add tab's group, so each group allows one choice. A button's
		/// Text in lowercase is the stored answer, so "A" becomes "a". The view tab has no answer
		/// buttons of its own; showing a row there checks the add tab's buttons.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.RadioButton radioButton7;
		private System.Windows.Forms.RadioButton radioButton8;
		private System.Windows.Forms.RadioButton radioButton9;
		private System.Windows.Forms.RadioButton radioButton10;
		private System.Windows.Forms.DataGrid viewQuestionsGrid;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
		/// <summary>
		/// Has no table style and leaves sorting on, so it shows the table's columns as they are
		/// and a header click can reorder the rows. editGridTableRow maps its row numbers back to
		/// the table.
		/// </summary>
		private System.Windows.Forms.DataGrid editQuestionsGrid;
		private System.Windows.Forms.Button Delete;
		private System.Windows.Forms.RadioButton radioButton6;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public QuizQuestionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Captured once at construction because the file dialogs can change the process's
			// current directory; every image path below is built from this value, and the handlers
			// reset the process directory back to it.
			currentDirectory = Directory.GetCurrentDirectory();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.questionsTabControl = new System.Windows.Forms.TabControl();
			this.ViewQuizQuestion = new System.Windows.Forms.TabPage();
			this.Delete = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.viewQuestion = new System.Windows.Forms.RichTextBox();
			this.viewQuestionImage = new System.Windows.Forms.PictureBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.viewQuestionsGrid = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.AddQuestions = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			this.addQuestionText = new System.Windows.Forms.RichTextBox();
			this.addQuestionImage = new System.Windows.Forms.PictureBox();
			this.questionImage = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.BrowseQuestionImage = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.radioButton10 = new System.Windows.Forms.RadioButton();
			this.radioButton9 = new System.Windows.Forms.RadioButton();
			this.radioButton8 = new System.Windows.Forms.RadioButton();
			this.radioButton7 = new System.Windows.Forms.RadioButton();
			this.radioButton6 = new System.Windows.Forms.RadioButton();
			this.AddQuestion = new System.Windows.Forms.Button();
			this.PreviewQuestion = new System.Windows.Forms.Button();
			this.EditQuestions = new System.Windows.Forms.TabPage();
			this.SubmitChanges = new System.Windows.Forms.Button();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.label12 = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label15 = new System.Windows.Forms.Label();
			this.EditBrowseQuestionImage = new System.Windows.Forms.Button();
			this.editQuestionImagePath = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.editQuestion = new System.Windows.Forms.RichTextBox();
			this.editQuestionImage = new System.Windows.Forms.PictureBox();
			this.editQuestionsGrid = new System.Windows.Forms.DataGrid();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.questionsTabControl.SuspendLayout();
			this.ViewQuizQuestion.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.viewQuestionsGrid)).BeginInit();
			this.AddQuestions.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.EditQuestions.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editQuestionsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// questionsTabControl
			// 
			this.questionsTabControl.Controls.Add(this.ViewQuizQuestion);
			this.questionsTabControl.Controls.Add(this.AddQuestions);
			this.questionsTabControl.Controls.Add(this.EditQuestions);
			this.questionsTabControl.Location = new System.Drawing.Point(0, 8);
			this.questionsTabControl.Name = "questionsTabControl";
			this.questionsTabControl.SelectedIndex = 0;
			this.questionsTabControl.Size = new System.Drawing.Size(896, 624);
			this.questionsTabControl.TabIndex = 0;
			this.questionsTabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// ViewQuizQuestion
			// 
			this.ViewQuizQuestion.Controls.Add(this.Delete);
			this.ViewQuizQuestion.Controls.Add(this.groupBox1);
			this.ViewQuizQuestion.Controls.Add(this.viewQuestionsGrid);
			this.ViewQuizQuestion.Location = new System.Drawing.Point(4, 22);
			this.ViewQuizQuestion.Name = "ViewQuizQuestion";
			this.ViewQuizQuestion.Size = new System.Drawing.Size(888, 598);
			this.ViewQuizQuestion.TabIndex = 0;
			this.ViewQuizQuestion.Text = "View Questions";
			// 
			// Delete
			// 
			this.Delete.Location = new System.Drawing.Point(808, 568);
			this.Delete.Name = "Delete";
			this.Delete.TabIndex = 9;
			this.Delete.Text = "Delete";
			this.Delete.Click += new System.EventHandler(this.Delete_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.viewQuestion);
			this.groupBox1.Controls.Add(this.viewQuestionImage);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Location = new System.Drawing.Point(8, 208);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(872, 352);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Question Components";
			// 
			// viewQuestion
			// 
			this.viewQuestion.Location = new System.Drawing.Point(88, 24);
			this.viewQuestion.Name = "viewQuestion";
			this.viewQuestion.ReadOnly = true;
			this.viewQuestion.Size = new System.Drawing.Size(336, 320);
			this.viewQuestion.TabIndex = 3;
			this.viewQuestion.Text = "";
			// 
			// viewQuestionImage
			// 
			this.viewQuestionImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.viewQuestionImage.Location = new System.Drawing.Point(528, 24);
			this.viewQuestionImage.Name = "viewQuestionImage";
			this.viewQuestionImage.Size = new System.Drawing.Size(336, 320);
			this.viewQuestionImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.viewQuestionImage.TabIndex = 4;
			this.viewQuestionImage.TabStop = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(432, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(96, 23);
			this.label6.TabIndex = 6;
			this.label6.Text = "Question Image:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 23);
			this.label5.TabIndex = 5;
			this.label5.Text = "Question Text:";
			// 
			// viewQuestionsGrid
			// 
			this.viewQuestionsGrid.AllowSorting = false;
			this.viewQuestionsGrid.DataMember = "";
			this.viewQuestionsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.viewQuestionsGrid.Location = new System.Drawing.Point(8, 16);
			this.viewQuestionsGrid.Name = "viewQuestionsGrid";
			this.viewQuestionsGrid.Size = new System.Drawing.Size(872, 176);
			this.viewQuestionsGrid.TabIndex = 0;
			this.viewQuestionsGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
					this.dataGridTableStyle1});
			this.viewQuestionsGrid.CurrentCellChanged += new System.EventHandler(this.viewQuestionsGrid_CurrentCellChanged);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.AllowSorting = false;
			this.dataGridTableStyle1.DataGrid = this.viewQuestionsGrid;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																											  this.dataGridTextBoxColumn2,
																											  this.dataGridTextBoxColumn3,
																											  this.dataGridTextBoxColumn1,
																											  this.dataGridTextBoxColumn4,
																											  this.dataGridTextBoxColumn5,
																											  this.dataGridTextBoxColumn6});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "QuizQuestion";
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.Format = "";
			this.dataGridTextBoxColumn2.FormatInfo = null;
			this.dataGridTextBoxColumn2.HeaderText = "ID";
			this.dataGridTextBoxColumn2.MappingName = "ID";
			this.dataGridTextBoxColumn2.ReadOnly = true;
			this.dataGridTextBoxColumn2.Width = 20;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.Format = "";
			this.dataGridTextBoxColumn3.FormatInfo = null;
			this.dataGridTextBoxColumn3.HeaderText = "Topic ID";
			this.dataGridTextBoxColumn3.MappingName = "TopicID";
			this.dataGridTextBoxColumn3.ReadOnly = true;
			this.dataGridTextBoxColumn3.Width = 50;
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "Question Text";
			this.dataGridTextBoxColumn1.MappingName = "QuestionText";
			this.dataGridTextBoxColumn1.ReadOnly = true;
			this.dataGridTextBoxColumn1.Width = 200;
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.Format = "";
			this.dataGridTextBoxColumn4.FormatInfo = null;
			this.dataGridTextBoxColumn4.HeaderText = "Question Image Path";
			this.dataGridTextBoxColumn4.MappingName = "QuestionImage";
			this.dataGridTextBoxColumn4.ReadOnly = true;
			this.dataGridTextBoxColumn4.Width = 150;
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.Format = "";
			this.dataGridTextBoxColumn5.FormatInfo = null;
			this.dataGridTextBoxColumn5.HeaderText = "Answer Text";
			this.dataGridTextBoxColumn5.MappingName = "AnswerText";
			this.dataGridTextBoxColumn5.ReadOnly = true;
			this.dataGridTextBoxColumn5.Width = 200;
			// 
			// dataGridTextBoxColumn6
			// 
			this.dataGridTextBoxColumn6.Format = "";
			this.dataGridTextBoxColumn6.FormatInfo = null;
			this.dataGridTextBoxColumn6.HeaderText = "Answer Image Path";
			this.dataGridTextBoxColumn6.MappingName = "AnswerImage";
			this.dataGridTextBoxColumn6.ReadOnly = true;
			this.dataGridTextBoxColumn6.Width = 150;
			// 
			// AddQuestions
			// 
			this.AddQuestions.Controls.Add(this.groupBox4);
			this.AddQuestions.Controls.Add(this.groupBox3);
			this.AddQuestions.Controls.Add(this.AddQuestion);
			this.AddQuestions.Controls.Add(this.PreviewQuestion);
			this.AddQuestions.Location = new System.Drawing.Point(4, 22);
			this.AddQuestions.Name = "AddQuestions";
			this.AddQuestions.Size = new System.Drawing.Size(888, 598);
			this.AddQuestions.TabIndex = 1;
			this.AddQuestions.Text = "Add Questions";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Controls.Add(this.addQuestionText);
			this.groupBox4.Controls.Add(this.addQuestionImage);
			this.groupBox4.Controls.Add(this.questionImage);
			this.groupBox4.Controls.Add(this.label1);
			this.groupBox4.Controls.Add(this.BrowseQuestionImage);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox4.Location = new System.Drawing.Point(8, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(872, 472);
			this.groupBox4.TabIndex = 17;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Question Components";
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(88, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(432, 24);
			this.label9.TabIndex = 15;
			this.label9.Text = "Eg. C:\\Documents and Settings\\My Pictures\\image.jpg";
			// 
			// addQuestionText
			// 
			this.addQuestionText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.addQuestionText.Location = new System.Drawing.Point(88, 72);
			this.addQuestionText.Name = "addQuestionText";
			this.addQuestionText.Size = new System.Drawing.Size(488, 392);
			this.addQuestionText.TabIndex = 7;
			this.addQuestionText.Text = "";
			// 
			// addQuestionImage
			// 
			this.addQuestionImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.addQuestionImage.Location = new System.Drawing.Point(592, 16);
			this.addQuestionImage.Name = "addQuestionImage";
			this.addQuestionImage.Size = new System.Drawing.Size(272, 264);
			this.addQuestionImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.addQuestionImage.TabIndex = 14;
			this.addQuestionImage.TabStop = false;
			// 
			// questionImage
			// 
			this.questionImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.questionImage.Location = new System.Drawing.Point(88, 24);
			this.questionImage.Name = "questionImage";
			this.questionImage.Size = new System.Drawing.Size(384, 20);
			this.questionImage.TabIndex = 2;
			this.questionImage.Text = "";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 23);
			this.label1.TabIndex = 10;
			this.label1.Text = "Question Image:";
			// 
			// BrowseQuestionImage
			// 
			this.BrowseQuestionImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BrowseQuestionImage.Location = new System.Drawing.Point(480, 24);
			this.BrowseQuestionImage.Name = "BrowseQuestionImage";
			this.BrowseQuestionImage.Size = new System.Drawing.Size(96, 23);
			this.BrowseQuestionImage.TabIndex = 4;
			this.BrowseQuestionImage.Text = "Browse";
			this.BrowseQuestionImage.Click += new System.EventHandler(this.BrowseQuestionImage_Click);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 11;
			this.label2.Text = "Question Text";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.radioButton10);
			this.groupBox3.Controls.Add(this.radioButton9);
			this.groupBox3.Controls.Add(this.radioButton8);
			this.groupBox3.Controls.Add(this.radioButton7);
			this.groupBox3.Controls.Add(this.radioButton6);
			this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox3.Location = new System.Drawing.Point(8, 488);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(872, 64);
			this.groupBox3.TabIndex = 16;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Answer Components";
			// 
			// radioButton10
			// 
			this.radioButton10.Location = new System.Drawing.Point(608, 24);
			this.radioButton10.Name = "radioButton10";
			this.radioButton10.TabIndex = 4;
			this.radioButton10.Text = "E";
			// 
			// radioButton9
			// 
			this.radioButton9.Location = new System.Drawing.Point(504, 24);
			this.radioButton9.Name = "radioButton9";
			this.radioButton9.TabIndex = 3;
			this.radioButton9.Text = "D";
			// 
			// radioButton8
			// 
			this.radioButton8.Location = new System.Drawing.Point(400, 24);
			this.radioButton8.Name = "radioButton8";
			this.radioButton8.TabIndex = 2;
			this.radioButton8.Text = "C";
			// 
			// radioButton7
			// 
			this.radioButton7.Location = new System.Drawing.Point(296, 24);
			this.radioButton7.Name = "radioButton7";
			this.radioButton7.TabIndex = 1;
			this.radioButton7.Text = "B";
			// 
			// radioButton6
			// 
			this.radioButton6.Location = new System.Drawing.Point(192, 24);
			this.radioButton6.Name = "radioButton6";
			this.radioButton6.TabIndex = 0;
			this.radioButton6.Text = "A";
			// 
			// AddQuestion
			// 
			this.AddQuestion.Location = new System.Drawing.Point(792, 568);
			this.AddQuestion.Name = "AddQuestion";
			this.AddQuestion.Size = new System.Drawing.Size(88, 23);
			this.AddQuestion.TabIndex = 0;
			this.AddQuestion.Text = "Add Question";
			this.AddQuestion.Click += new System.EventHandler(this.AddQuestion_Click);
			// 
			// PreviewQuestion
			// 
			this.PreviewQuestion.Location = new System.Drawing.Point(696, 568);
			this.PreviewQuestion.Name = "PreviewQuestion";
			this.PreviewQuestion.Size = new System.Drawing.Size(88, 23);
			this.PreviewQuestion.TabIndex = 1;
			this.PreviewQuestion.Text = "Preview";
			this.PreviewQuestion.Click += new System.EventHandler(this.PreviewQuestion_Click);
			// 
			// EditQuestions
			// 
			this.EditQuestions.Controls.Add(this.SubmitChanges);
			this.EditQuestions.Controls.Add(this.groupBox6);
			this.EditQuestions.Controls.Add(this.groupBox5);
			this.EditQuestions.Controls.Add(this.editQuestionsGrid);
			this.EditQuestions.Location = new System.Drawing.Point(4, 22);
			this.EditQuestions.Name = "EditQuestions";
			this.EditQuestions.Size = new System.Drawing.Size(888, 598);
			this.EditQuestions.TabIndex = 2;
			this.EditQuestions.Text = "Edit Questions";
			// 
			// SubmitChanges
			// 
			this.SubmitChanges.Location = new System.Drawing.Point(784, 568);
			this.SubmitChanges.Name = "SubmitChanges";
			this.SubmitChanges.Size = new System.Drawing.Size(96, 23);
			this.SubmitChanges.TabIndex = 3;
			this.SubmitChanges.Text = "Submit Changes";
			this.SubmitChanges.Click += new System.EventHandler(this.SubmitChanges_Click);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.radioButton5);
			this.groupBox6.Controls.Add(this.radioButton4);
			this.groupBox6.Controls.Add(this.radioButton3);
			this.groupBox6.Controls.Add(this.radioButton2);
			this.groupBox6.Controls.Add(this.radioButton1);
			this.groupBox6.Controls.Add(this.label12);
			this.groupBox6.Location = new System.Drawing.Point(8, 488);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(872, 72);
			this.groupBox6.TabIndex = 2;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Answer Components";
			// 
			// radioButton5
			// 
			this.radioButton5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton5.Location = new System.Drawing.Point(552, 32);
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.TabIndex = 8;
			this.radioButton5.Text = "E";
			// 
			// radioButton4
			// 
			this.radioButton4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton4.Location = new System.Drawing.Point(440, 32);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.TabIndex = 7;
			this.radioButton4.Text = "D";
			// 
			// radioButton3
			// 
			this.radioButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton3.Location = new System.Drawing.Point(328, 32);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.TabIndex = 6;
			this.radioButton3.Text = "C";
			// 
			// radioButton2
			// 
			this.radioButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton2.Location = new System.Drawing.Point(216, 32);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.TabIndex = 5;
			this.radioButton2.Text = "B";
			// 
			// radioButton1
			// 
			this.radioButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton1.Location = new System.Drawing.Point(104, 32);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.TabIndex = 4;
			this.radioButton1.Text = "A";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 24);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(88, 23);
			this.label12.TabIndex = 3;
			this.label12.Text = "Answer:";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label15);
			this.groupBox5.Controls.Add(this.EditBrowseQuestionImage);
			this.groupBox5.Controls.Add(this.editQuestionImagePath);
			this.groupBox5.Controls.Add(this.label14);
			this.groupBox5.Controls.Add(this.label11);
			this.groupBox5.Controls.Add(this.editQuestion);
			this.groupBox5.Controls.Add(this.editQuestionImage);
			this.groupBox5.Location = new System.Drawing.Point(8, 176);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(872, 304);
			this.groupBox5.TabIndex = 1;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Question Components";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 248);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(88, 23);
			this.label15.TabIndex = 7;
			this.label15.Text = "Question Image:";
			// 
			// EditBrowseQuestionImage
			// 
			this.EditBrowseQuestionImage.Location = new System.Drawing.Point(352, 272);
			this.EditBrowseQuestionImage.Name = "EditBrowseQuestionImage";
			this.EditBrowseQuestionImage.Size = new System.Drawing.Size(72, 23);
			this.EditBrowseQuestionImage.TabIndex = 6;
			this.EditBrowseQuestionImage.Text = "Browse";
			this.EditBrowseQuestionImage.Click += new System.EventHandler(this.EditBrowseQuestionImage_Click);
			// 
			// editQuestionImagePath
			// 
			this.editQuestionImagePath.Location = new System.Drawing.Point(96, 248);
			this.editQuestionImagePath.Name = "editQuestionImagePath";
			this.editQuestionImagePath.Size = new System.Drawing.Size(328, 20);
			this.editQuestionImagePath.TabIndex = 5;
			this.editQuestionImagePath.Text = "";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(440, 24);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(88, 23);
			this.label14.TabIndex = 4;
			this.label14.Text = "Image Preview:";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 24);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(64, 23);
			this.label11.TabIndex = 3;
			this.label11.Text = "Question:";
			// 
			// editQuestion
			// 
			this.editQuestion.Location = new System.Drawing.Point(96, 24);
			this.editQuestion.Name = "editQuestion";
			this.editQuestion.Size = new System.Drawing.Size(328, 216);
			this.editQuestion.TabIndex = 2;
			this.editQuestion.Text = "";
			// 
			// editQuestionImage
			// 
			this.editQuestionImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.editQuestionImage.Location = new System.Drawing.Point(536, 24);
			this.editQuestionImage.Name = "editQuestionImage";
			this.editQuestionImage.Size = new System.Drawing.Size(328, 272);
			this.editQuestionImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.editQuestionImage.TabIndex = 1;
			this.editQuestionImage.TabStop = false;
			// 
			// editQuestionsGrid
			// 
			this.editQuestionsGrid.DataMember = "";
			this.editQuestionsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.editQuestionsGrid.Location = new System.Drawing.Point(8, 16);
			this.editQuestionsGrid.Name = "editQuestionsGrid";
			this.editQuestionsGrid.Size = new System.Drawing.Size(872, 160);
			this.editQuestionsGrid.TabIndex = 0;
			this.editQuestionsGrid.Click += new System.EventHandler(this.editQuestionsGrid_Click);
			this.editQuestionsGrid.CurrentCellChanged += new System.EventHandler(this.editQuestionsGrid_Click);
			// 
			// QuizQuestionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(896, 631);
			this.Controls.Add(this.questionsTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "QuizQuestionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Quiz Questions";
			this.Load += new System.EventHandler(this.QuizQuestionForm_Load);
			this.questionsTabControl.ResumeLayout(false);
			this.ViewQuizQuestion.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.viewQuestionsGrid)).EndInit();
			this.AddQuestions.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.EditQuestions.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.editQuestionsGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Uses the first checked button from A to E as the answer. For example, a path of
		/// C:\pics\cat.jpg with C checked copies the file to currentDirectory\question
		/// images\cat.jpg, overwriting any file of that name, and then stores "cat.jpg" and "c"
		/// under topicID. The grid is not refreshed here; switching to the view tab reloads it.
		/// </summary>
		private void AddQuestion_Click(object sender, System.EventArgs e)
		{
			string imageFileName;
			// Stays null when no answer button is checked, and is passed on as null.
			string answerText = null;
			//connects to the QuizQuestionManager class
			QuizQuestionManager questionManager = new QuizQuestionManager(currentDirectory);
			
			// An empty path box gives an empty file name, so nothing is copied and an empty image
			// name is stored.
			imageFileName = Path.GetFileName(questionImage.Text);

			//gets the answer from the radio buttons
			if(radioButton6.Checked)
				answerText = radioButton6.Text.ToLower();
			else
			if(radioButton7.Checked)
				answerText = radioButton7.Text.ToLower();
			else
			if(radioButton8.Checked)
				answerText = radioButton8.Text.ToLower();
			else
			if(radioButton9.Checked)
				answerText = radioButton9.Text.ToLower();
			else
			if(radioButton10.Checked)
				answerText = radioButton10.Text.ToLower();

			//copies the image file into the question images folder
			if(imageFileName != "")
				File.Copy(questionImage.Text, currentDirectory + @"\question images\" + imageFileName, true);
			
			//adds the question to the database
			bool ok = questionManager.addQuestion(topicID, addQuestionText.Text, imageFileName, answerText);
			// The copy has already happened at this point, so a failed add still leaves the image
			// in the folder. The form's fields are left as they are in both cases.
			if(ok)
				MessageBox.Show("The question was added successfully!", "Add Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				MessageBox.Show("Question add was Unsuccessful!", "Add Status", MessageBoxButtons.OK, MessageBoxIcon.Error);

			//restores the application's current directory
			Directory.SetCurrentDirectory(currentDirectory);
			
		}

		private void BrowseQuestionImage_Click(object sender, System.EventArgs e)
		{
			//brings up a open file dialog box
			DialogResult result = openFileDialog1.ShowDialog();
			// The path box is filled even when the dialog is cancelled. The preview is loaded only
			// when it was not.
			questionImage.Text = openFileDialog1.FileName.ToString();
			// Restored before loading the image because the dialog may have changed the current
			// directory.
			Directory.SetCurrentDirectory(currentDirectory);
			if(result != DialogResult.Cancel)
				addQuestionImage.Image = Image.FromFile(openFileDialog1.FileName.ToString());
		}

		//handles whether the view question tab is loaded
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reloading on every switch is what makes questions added or edited on another tab
			// show up in the grid.
			int tabNumber = questionsTabControl.SelectedIndex;

			// Index 1, the add tab, has no grid, so nothing is reloaded for it.
			switch (tabNumber)
			{
				case 0: LoadQuestionsGrid("view");
					break;
				case 2: LoadQuestionsGrid("edit");
					break;
			}
		}
		
		/// <summary>
		/// Takes "view" or "edit"; any other value queries the questions but binds nothing. Each
		/// call reads a fresh DataSet for topicID.
		/// </summary>
		private void LoadQuestionsGrid(string tab)
		{
			DataSet questionsDataset = new DataSet();
			QuizQuestionManager questionsManager = new QuizQuestionManager(currentDirectory);
			questionsDataset = questionsManager.viewQuestions(topicID);

			
			switch (tab)
			{
				case "view": 
					// Cleared before binding so an empty topic shows blank panes rather than the
					// previous question.
					viewQuestion.Text = null;
					viewQuestionImage.Image = null;
					viewQuestionsGrid.SetDataBinding(questionsDataset, "QuizQuestion");
					// Called after binding because it reads the grid's DataSource and current
					// cell, which must already refer to the new DataSet.
					displayViewQuestionComponents();
					break;

				case "edit":
					editQuestion.Text = null;
					editQuestionImage.Image = null;
					editQuestionsGrid.SetDataBinding(questionsDataset, "QuizQuestion");
					displayEditQuestionComponents();
					break;
			}
		}

		/// <summary>
		/// Setting SelectedIndex to 0 when it is already 0 raises no SelectedIndexChanged, so the
		/// view grid is loaded and captioned here directly. Any currentTab other than 0 or 1 leaves
		/// the default tab selected without loading.
		/// </summary>
		private void QuizQuestionForm_Load(object sender, System.EventArgs e)
		{
			switch (currentTab)
			{
				case 0: 
					questionsTabControl.SelectedIndex = 0;
					// Does the same load as LoadQuestionsGrid("view") but does not clear the
					// panes, and it also sets the grid caption.
					QuizQuestionManager questionsManager = new QuizQuestionManager(currentDirectory);
					DataSet questionsDataset = questionsManager.viewQuestions(topicID);
					viewQuestionsGrid.SetDataBinding(questionsDataset, "QuizQuestion");
					// The caption is set only on this path. A form opened on the add tab leaves
					// the view grid without a topic caption.
					viewQuestionsGrid.CaptionText = topicID + " Questions";
					displayViewQuestionComponents();
					break;
				case 1: questionsTabControl.SelectedIndex = 1;
					break;
			}
			
		}

		// displays the components of the selected row of the viewquestions tab
		private void displayViewQuestionComponents()
		{
			QuizQuestionManager questionsManager = new QuizQuestionManager(currentDirectory);
			// Precondition: the grid is already bound to a DataSet that has a QuizQuestion table,
			// as LoadQuestionsGrid and the Load handler ensure before calling here.
			DataSet questionsDataset = (DataSet)viewQuestionsGrid.DataSource;
			int currentRow;
			string imagePath = currentDirectory + @"\question images\";
			string answerText = null;
			
			// The grid row number is used as the table row index. This holds on the view grid
			// because sorting is disabled there, so grid order matches table order.
			currentRow = viewQuestionsGrid.CurrentCell.RowNumber;

			// An empty table makes Rows[currentRow] throw IndexOutOfRangeException. It is only
			// logged, leaving the panes as cleared by the caller.
			try
			{
				// A database null reads as an empty string through ToString. So a null answer
				// matches no case below, and a null image name counts as no picture.
				viewQuestion.Text = questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["QuestionText"].ToString();
				
				answerText = questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["AnswerText"].ToString();
				// Answers are stored as lowercase "a" to "e". Any other value leaves the radio
				// selection unchanged from the last row shown.
				switch(answerText)
				{
					case "a": radioButton6.Checked = true;
						break;
					case "b": radioButton7.Checked = true;
						break;
					case "c": radioButton8.Checked = true;
						break;
					case "d": radioButton9.Checked = true;
						break;
					case "e": radioButton10.Checked = true;
						break;
				}
			
				// The database holds only the file name; an empty name means the question has no
				// picture.
				if(questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["QuestionImage"].ToString() != "")
				{
					// Only a missing file is caught here, and any other load failure goes on to
					// the caller. When this is reached from a cell change, a missing file leaves
					// the previous row's picture on screen, because only LoadQuestionsGrid clears
					// it.
					try
					{		
						// Under Mono with MONO_IOMAP, GetFullPath turns the backslashes into the separator GDI+ needs.
						viewQuestionImage.Image = Image.FromFile (Path.GetFullPath(imagePath + questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["QuestionImage"].ToString()));
					}
					catch(FileNotFoundException f)
					{	
						Console.WriteLine(f + "Image file " + imagePath + questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["QuestionImage"].ToString() + " for question does not exist");
						MessageBox.Show("Question mage file " + "'" + questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["QuestionImage"].ToString() +"'" +" for question does not exist." + "\nPlease make sure it is in the question images folder.", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);	
					}
				}
				else
					viewQuestionImage.Image = null;
			
			}
			catch(System.IndexOutOfRangeException e)
			{
				Console.WriteLine(e);
			}
			
		}

		// the edit grid sorts on a header click, so the table row of a grid row is looked up through the grid's own list
		private int editGridTableRow(int gridRow)
		{
			// The grid's BindingContext returns the CurrencyManager it binds through, and that
			// manager's List is a view in the current sort order. The DataRowView at gridRow leads
			// back to its DataRow, and the row's index in the table is returned. For example, with
			// IDs 1, 2 and 3 sorted descending, grid row 0 holds ID 3 and maps to table row 2.
			DataSet questionSet = (DataSet)editQuestionsGrid.DataSource;
			return questionSet.Tables["QuizQuestion"].Rows.IndexOf(((DataRowView)((CurrencyManager)editQuestionsGrid.BindingContext[questionSet, "QuizQuestion"]).List[gridRow]).Row);
		}

		// displays the components of the selected row of the editquestions tab
		private void displayEditQuestionComponents()
		{
			QuizQuestionManager questionsManager = new QuizQuestionManager(currentDirectory);
			DataSet questionsDataset = (DataSet)editQuestionsGrid.DataSource;
			int currentRow;
			string imagePath = currentDirectory + @"\question images\";
			string answerText = null;
			
			// This is a position in the grid's current sort order; it is turned into a table index
			// in the next step.
			currentRow = editQuestionsGrid.CurrentCell.RowNumber;

			try
			{
				currentRow = editGridTableRow(currentRow);
				editQuestion.Text = questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["QuestionText"].ToString() ;
				
				answerText = questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["AnswerText"].ToString();
				switch(answerText)
				{
					case "a": radioButton1.Checked = true;
						break;
					case "b": radioButton2.Checked = true;
						break;
					case "c": radioButton3.Checked = true;
						break;
					case "d": radioButton4.Checked = true;
						break;
					case "e": radioButton5.Checked = true;
						break;
				}

				// The path box receives the full folder path. SubmitChanges compares against
				// exactly this form so that it does not copy an unchanged picture onto itself.
				if(questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["QuestionImage"].ToString() != "")
				{
					try
					{
						// The path box is filled before loading so it still shows the expected
						// location when the file is missing.
						editQuestionImagePath.Text = imagePath + questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["QuestionImage"].ToString();		
						editQuestionImage.Image = Image.FromFile (Path.GetFullPath(imagePath + questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["QuestionImage"].ToString()));
					}
					catch(FileNotFoundException f)
					{	
						Console.WriteLine(f + "Image file " + imagePath + questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["QuestionImage"].ToString() + " for question does not exist");
						MessageBox.Show("Question mage file " + "'" + questionsDataset.Tables["QuizQuestion"].Rows[currentRow]["QuestionImage"].ToString() +"'" +" for question does not exist." + "\nPlease make sure it is in the question images folder.", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);	
					}
				}
				else
				{
					// Unlike the view pane, the edit pane clears the path and picture for a row
					// without an image, so the next submit stores an empty image name.
					editQuestionImagePath.Text = null;
					editQuestionImage.Image = null;
				}
			}
			catch(System.IndexOutOfRangeException e)
			{
				Console.WriteLine(e);
			}
			
		}

		/// <summary>
		/// Reads only the add tab's fields; the edit tab has no preview.
		/// </summary>
		private void PreviewQuestion_Click(object sender, System.EventArgs e)
		{
			// The preview opens if either the text or the image path has content.
			if(addQuestionText.Text == "" && questionImage.Text == "")
				MessageBox.Show("There is nothing to preview since the quesiton fields are empty!", "Nothing to Preview", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else
			{
				QuizQuestionPreview questionPreview = new QuizQuestionPreview();
				questionPreview.question = addQuestionText.Text;
				questionPreview.questionImagePath = questionImage.Text;
				// Shown modelessly, so this form stays usable while the preview is open.
				questionPreview.Visible = true;
			}
		}

		private void EditBrowseQuestionImage_Click(object sender, System.EventArgs e)
		{
			DialogResult result;
			result = openFileDialog1.ShowDialog();
			// A file picked from outside the question images folder gives a path that differs from
			// the stored one, and this difference is what makes SubmitChanges copy the file.
			editQuestionImagePath.Text = openFileDialog1.FileName.ToString();
			Directory.SetCurrentDirectory(currentDirectory);
			
			if(result != DialogResult.Cancel)
				editQuestionImage.Image = Image.FromFile(openFileDialog1.FileName.ToString());
			Console.WriteLine(Directory.GetCurrentDirectory());
		}

		/// <summary>
		/// Wired to both Click and CurrentCellChanged, so the panes refresh whenever the current
		/// cell moves or the grid is clicked. Each refresh replaces any unsubmitted changes in the
		/// panes with the stored values.
		/// </summary>
		private void editQuestionsGrid_Click(object sender, System.EventArgs e)
		{
			displayEditQuestionComponents();
		}

		/// <summary>
		/// Image.FromFile keeps its file open until the image is disposed, so both previews are
		/// released first; otherwise File.Copy could not overwrite an image file that one of the
		/// pictures still holds.
		/// </summary>
		private void SubmitChanges_Click(object sender, System.EventArgs e)
		{
			//disposes of the image files to prevent errors
			try
			{
				if(editQuestionImage.Image != null)
					editQuestionImage.Image.Dispose();
				if(viewQuestionImage.Image != null)
					viewQuestionImage.Image.Dispose();
				editQuestionImage.Image = null;
				viewQuestionImage.Image = null;
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex);
			}

			// An empty path box gives "", so nothing is copied and the question is saved with no
			// picture.
			string editQuestionImageFilename = Path.GetFileName(editQuestionImagePath.Text);
			// Stays null when no edit button is checked. Once a row with an answer from "a" to "e"
			// has been shown, one button is always checked.
			string editAnswerText = null;

			//gets the answer from the radio buttons
			if(radioButton1.Checked)
				editAnswerText = radioButton1.Text.ToLower();
			else
				if(radioButton2.Checked)
				editAnswerText = radioButton2.Text.ToLower();
			else
				if(radioButton3.Checked)
				editAnswerText = radioButton3.Text.ToLower();
			else
				if(radioButton4.Checked)
				editAnswerText = radioButton4.Text.ToLower();
			else
				if(radioButton5.Checked)
				editAnswerText = radioButton5.Text.ToLower();
			
			// Both previews were released above, so they stay blank even when the empty-table
			// check below returns early.
			QuizQuestionManager questionManager = new QuizQuestionManager(currentDirectory);
			DataTable questionTable = new DataTable();
			DataSet questionSet = (DataSet)editQuestionsGrid.DataSource;
			// Rows below are addressed by the table index from editGridTableRow and by column 0.
			// The value in column 0 is what editQuestion receives as the question's ID.
			questionTable = questionSet.Tables["QuizQuestion"];

			// As in Delete, an empty table has no current row to look up.
			if(questionTable.Rows.Count == 0)
			{
				MessageBox.Show("There are currently no questions to edit", "No Questions to Edit", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//the ID cell of the current row, looked up in the table since the grid may be sorted; not made the grid's current cell, since that would show the stored question again over the edits
			DataGridCell CurrentCell = new DataGridCell(editGridTableRow(editQuestionsGrid.CurrentRowIndex),0);

			// Copies only when the path differs from the stored image's place in the question
			// images folder. For example, a row storing "cat.jpg" shown as
			// currentDirectory\question images\cat.jpg is not copied onto itself.
			if(editQuestionImagePath.Text != "" && editQuestionImagePath.Text != currentDirectory + @"\question images\" + questionTable.Rows[CurrentCell.RowNumber]["QuestionImage"].ToString())
				File.Copy(editQuestionImagePath.Text, currentDirectory + @"\question images\" + editQuestionImageFilename, true);
			
			//updates the question in the database
			if(questionManager.editQuestion(questionTable.Rows[CurrentCell.RowNumber][CurrentCell.ColumnNumber].ToString(), editQuestion.Text, editQuestionImageFilename, editAnswerText))
			{
				// The grid is reloaded only on success, so after a failed update the panes still
				// hold the unsaved edits.
				MessageBox.Show("Update was successful!", "Update Status", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				//sets the dataset to reflect the changes in the table
				LoadQuestionsGrid("edit");
			}	
			else
				MessageBox.Show("Update was unsuccessful!", "Update Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void viewQuestionsGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Also runs when the bound data changes the current cell, so the panes follow every
			// change of row.
			displayViewQuestionComponents();
		}

		private void Delete_Click(object sender, System.EventArgs e)
		{
			DialogResult deleteQuestionDialog = MessageBox.Show("Are you sure you want to delete this question?" + "\nOnce deleted it cannot be restored.", "Delete?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

			// Compares the result's name, so only the Yes button proceeds.
			if(deleteQuestionDialog.ToString() == "Yes")
			{	
				QuizQuestionManager questionManager = new QuizQuestionManager(currentDirectory);
				DataTable questionTable = new DataTable();
				DataSet questionSet = (DataSet)viewQuestionsGrid.DataSource;
				// CurrentRowIndex is used below directly as a table index. This only works because
				// this grid cannot be sorted.
				questionTable = questionSet.Tables["QuizQuestion"];
				
				// Guards the row lookup below, which would throw on an empty table.
				if(questionTable.Rows.Count != 0)
				{
					// Deletes by the ID column of the row selected in the view grid.
					if(questionManager.deleteQuestion(questionTable.Rows[viewQuestionsGrid.CurrentRowIndex]["ID"].ToString()))
					{
						MessageBox.Show("Delete was successful.", "Delete Status", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
						// Reloading rebinds a fresh DataSet and clears the panes, so the deleted
						// question's text and picture do not stay on screen.
						LoadQuestionsGrid("view");
					}
					else
						MessageBox.Show("Delete was unsuccessful.", "Delete Status", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				}
				else
					MessageBox.Show("There are currently no questions to delete", "No Questions to Delete", MessageBoxButtons.OK, MessageBoxIcon.Error);

			}
			
		}
	}
}
