/*
 * Shows a list of quiz topics, runs a multiple-choice quiz for the chosen topic and then shows the
 * score. On load, the topic list is bound to the grid. Start Quiz reads the first column of the
 * selected topic, loads that topic's questions into the questions DataSet and swaps the topic view
 * for an HTML view with five answer buttons. currentQuestion indexes both the QuizQuestion rows
 * and studentAnswers. Next stores the checked letter before moving on, and Previous restores the
 * stored letter. Finish stores the last answer, compares each letter with AnswerText and renders a
 * results table; a second Finish click closes the form, while Quiz Topics returns to the list.
 */
namespace brameTec
{
    using System;
    using System.Windows.Forms;
    using HtmlApp.Html;
    using syneTix;

    public class Quiz : Form
    {
        private HtmlEditor htmlEditor1;
        private GroupBox groupBox1;
        /// <summary>
        /// Builds every control, with only the title, icon, instructions, topic grid and Start Quiz
        /// visible at first.
        /// </summary>
        public Quiz() => this.InitializeComponent();
        private DataGrid QuizTopicsGrid;
        private PictureBox pictureBox1;
        private RichTextBox quizInstructions;
        private Label label1;
        private Button StartQuiz;
        /// <summary>
        /// Holds the QuizTopic rows' questions for the running quiz; each Start Quiz replaces it,
        /// and DisplayQuestion and Finish_Click read its QuizQuestion table.
        /// </summary>
        private System.Data.DataSet questions;
        private string workingDirectory;
        private Button NextQuestion;
        private Button PreviousQuestion;
        private RadioButton radioButtonE;
        private RadioButton radioButtonD;
        private RadioButton radioButtonC;
        private RadioButton radioButtonB;
        private RadioButton radioButtonA;
        /// <summary>
        /// Zero-based index shared by the question rows and studentAnswers; it must be moved before
        /// DisplayQuestion is called, because DisplayQuestion renders whatever row it points at.
        /// </summary>
        private int currentQuestion = 0;
        private Button Finish;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private Button QuizTopics;
        /// <summary>
        /// Counts Finish clicks since the topic list was last shown: 0 means the next click shows
        /// results, and 1 means the next click closes the form.
        /// </summary>
        private int finishedPageLoad = 0;
        /// <summary>
        /// Sized to the question count at Start Quiz; an entry holds "a" to "e" once answered and
        /// stays null otherwise.
        /// </summary>
        private string[] studentAnswers;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (this.components != null)
                    this.components.Dispose ();
            base.Dispose (disposing);
        }
        System.ComponentModel.Container components = null;

        /// <summary>
        /// Layout only: the handlers switch between the topic view and the quiz view by toggling
        /// Visible on these controls. The five radio buttons share groupBox1, so checking one
        /// unchecks the others.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Quiz));
            this.htmlEditor1 = new HtmlApp.Html.HtmlEditor();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonE = new System.Windows.Forms.RadioButton();
            this.radioButtonD = new System.Windows.Forms.RadioButton();
            this.radioButtonC = new System.Windows.Forms.RadioButton();
            this.radioButtonB = new System.Windows.Forms.RadioButton();
            this.radioButtonA = new System.Windows.Forms.RadioButton();
            this.NextQuestion = new System.Windows.Forms.Button();
            this.PreviousQuestion = new System.Windows.Forms.Button();
            this.StartQuiz = new System.Windows.Forms.Button();
            this.QuizTopicsGrid = new System.Windows.Forms.DataGrid();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.quizInstructions = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Finish = new System.Windows.Forms.Button();
            this.QuizTopics = new System.Windows.Forms.Button();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QuizTopicsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // htmlEditor1
            // 
            this.htmlEditor1.AbsolutePositioningEnabled = false;
            this.htmlEditor1.AllowInPlaceNavigation = false;
            this.htmlEditor1.Border3d = false;
            this.htmlEditor1.BordersVisible = false;
            this.htmlEditor1.DesignModeEnabled = false;
            this.htmlEditor1.FlatScrollBars = false;
            this.htmlEditor1.Location = new System.Drawing.Point(8, 40);
            this.htmlEditor1.MultipleSelectionEnabled = false;
            this.htmlEditor1.Name = "htmlEditor1";
            this.htmlEditor1.ScriptEnabled = false;
            this.htmlEditor1.ScriptObject = null;
            this.htmlEditor1.ScrollBarsEnabled = true;
            this.htmlEditor1.Size = new System.Drawing.Size(664, 408);
            this.htmlEditor1.TabIndex = 6;
            this.htmlEditor1.Text = "htmlEditor1";
            this.htmlEditor1.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonE);
            this.groupBox1.Controls.Add(this.radioButtonD);
            this.groupBox1.Controls.Add(this.radioButtonC);
            this.groupBox1.Controls.Add(this.radioButtonB);
            this.groupBox1.Controls.Add(this.radioButtonA);
            this.groupBox1.Location = new System.Drawing.Point(8, 456);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(664, 100);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Answers";
            this.groupBox1.Visible = false;
            // 
            // radioButtonE
            // 
            this.radioButtonE.Location = new System.Drawing.Point(464, 40);
            this.radioButtonE.Name = "radioButtonE";
            this.radioButtonE.TabIndex = 4;
            this.radioButtonE.Text = "E";
            // 
            // radioButtonD
            // 
            this.radioButtonD.Location = new System.Drawing.Point(352, 40);
            this.radioButtonD.Name = "radioButtonD";
            this.radioButtonD.TabIndex = 3;
            this.radioButtonD.Text = "D";
            // 
            // radioButtonC
            // 
            this.radioButtonC.Location = new System.Drawing.Point(240, 40);
            this.radioButtonC.Name = "radioButtonC";
            this.radioButtonC.TabIndex = 2;
            this.radioButtonC.Text = "C";
            // 
            // radioButtonB
            // 
            this.radioButtonB.Location = new System.Drawing.Point(128, 40);
            this.radioButtonB.Name = "radioButtonB";
            this.radioButtonB.TabIndex = 1;
            this.radioButtonB.Text = "B";
            // 
            // radioButtonA
            // 
            this.radioButtonA.Location = new System.Drawing.Point(16, 40);
            this.radioButtonA.Name = "radioButtonA";
            this.radioButtonA.TabIndex = 0;
            this.radioButtonA.Text = "A";
            // 
            // NextQuestion
            // 
            this.NextQuestion.Location = new System.Drawing.Point(568, 560);
            this.NextQuestion.Name = "NextQuestion";
            this.NextQuestion.Size = new System.Drawing.Size(104, 23);
            this.NextQuestion.TabIndex = 8;
            this.NextQuestion.Text = "Next Question";
            this.NextQuestion.Visible = false;
            this.NextQuestion.Click += new System.EventHandler(this.NextQuestion_Click);
            // 
            // PreviousQuestion
            // 
            this.PreviousQuestion.Location = new System.Drawing.Point(448, 560);
            this.PreviousQuestion.Name = "PreviousQuestion";
            this.PreviousQuestion.Size = new System.Drawing.Size(112, 23);
            this.PreviousQuestion.TabIndex = 9;
            this.PreviousQuestion.Text = "Previous Question";
            this.PreviousQuestion.Visible = false;
            this.PreviousQuestion.Click += new System.EventHandler(this.PreviousQuestion_Click);
            // 
            // StartQuiz
            // 
            this.StartQuiz.Location = new System.Drawing.Point(312, 560);
            this.StartQuiz.Name = "StartQuiz";
            this.StartQuiz.TabIndex = 10;
            this.StartQuiz.Text = "Start Quiz";
            this.StartQuiz.Click += new System.EventHandler(this.StartQuiz_Click);
            // 
            // QuizTopicsGrid
            // 
            this.QuizTopicsGrid.DataMember = "";
            this.QuizTopicsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.QuizTopicsGrid.Location = new System.Drawing.Point(8, 200);
            this.QuizTopicsGrid.Name = "QuizTopicsGrid";
            this.QuizTopicsGrid.Size = new System.Drawing.Size(664, 248);
            this.QuizTopicsGrid.TabIndex = 11;
            this.QuizTopicsGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 56);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(56, 56);
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // quizInstructions
            // 
            this.quizInstructions.BackColor = System.Drawing.SystemColors.Control;
            this.quizInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.quizInstructions.Location = new System.Drawing.Point(64, 56);
            this.quizInstructions.Name = "quizInstructions";
            this.quizInstructions.Size = new System.Drawing.Size(608, 144);
            this.quizInstructions.TabIndex = 14;
            this.quizInstructions.Text = "richTextBox1";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(64, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(296, 32);
            this.label1.TabIndex = 15;
            this.label1.Text = "iNetwork Quizzes";
            // 
            // Finish
            // 
            this.Finish.Location = new System.Drawing.Point(568, 560);
            this.Finish.Name = "Finish";
            this.Finish.Size = new System.Drawing.Size(104, 23);
            this.Finish.TabIndex = 16;
            this.Finish.Text = "Finish";
            this.Finish.Visible = false;
            this.Finish.Click += new System.EventHandler(this.Finish_Click);
            // 
            // QuizTopics
            // 
            this.QuizTopics.Location = new System.Drawing.Point(8, 560);
            this.QuizTopics.Name = "QuizTopics";
            this.QuizTopics.TabIndex = 17;
            this.QuizTopics.Text = "Quiz Topics";
            this.QuizTopics.Visible = false;
            this.QuizTopics.Click += new System.EventHandler(this.QuizTopics_Click);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.DataGrid = this.QuizTopicsGrid;
            this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn1,
            this.dataGridTextBoxColumn2,
            this.dataGridTextBoxColumn3,
            this.dataGridTextBoxColumn4});
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle1.MappingName = "QuizTopic";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "Topic ID";
            this.dataGridTextBoxColumn1.MappingName = "ID";
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "Topic Title";
            this.dataGridTextBoxColumn2.MappingName = "Title";
            this.dataGridTextBoxColumn2.Width = 160;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "Related Chapters";
            this.dataGridTextBoxColumn3.MappingName = "RelatedChapters";
            this.dataGridTextBoxColumn3.Width = 110;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.FormatInfo = null;
            this.dataGridTextBoxColumn4.HeaderText = "Description";
            this.dataGridTextBoxColumn4.MappingName = "Description";
            this.dataGridTextBoxColumn4.Width = 400;
            // 
            // Quiz
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(680, 589);
            this.Controls.Add(this.QuizTopics);
            this.Controls.Add(this.Finish);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.quizInstructions);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.QuizTopicsGrid);
            this.Controls.Add(this.StartQuiz);
            this.Controls.Add(this.PreviousQuestion);
            this.Controls.Add(this.NextQuestion);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.htmlEditor1);
            this.Name = "Quiz";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Quiz";
            this.Load += new System.EventHandler(this.Quiz_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.QuizTopicsGrid)).EndInit();
            this.ResumeLayout(false);

        }

        private void Quiz_Load(object sender, System.EventArgs e)
        {
            // Question images and the tick and cross result images are loaded from folders under
            // this directory.
            this.workingDirectory = Global.programDirectory;
            string instructions = "These quizzes are designed to test your understanding of the software as well as" +
                                  "test your understanding of network concepts in general. To take a quiz, choose a" +
                                  " topic from the datagrid below and click on the start button. The questions are multiple" +
                                  " choice and your score will be displayed at the end.\n\nTo prepare you for these quizzes," +
                                  " there are various labs available in the Help system";
            this.quizInstructions.Text = instructions;
            //Instantiate quiz topic manager class and retrieve all quiz topics
            QuizTopicManager quizTopicManager = new QuizTopicManager(this.workingDirectory);
            System.Data.DataSet quizTopicsDS = quizTopicManager.viewTopic("all");
            // The member name "QuizTopic" matches the table style's MappingName, so the four
            // styled columns are applied.
            this.QuizTopicsGrid.SetDataBinding(quizTopicsDS, "QuizTopic");
            QuizTopicsGrid.CaptionText = "List of Quiz Topics";
            // This starts as an empty set until a topic is started.
            this.questions = new System.Data.DataSet();
        }

        /// <summary>
        /// Renders the row at currentQuestion, then sets Previous, Next and Finish for that
        /// position.
        /// </summary>
        private void DisplayQuestion()
        {
            // Throws if currentQuestion is outside the rows; callers keep it in range by hiding
            // Previous on the first row and Next on the last.
            string qText = questions.Tables["QuizQuestion"].Rows[currentQuestion]["QuestionText"].ToString();
            // With an empty QuestionImage this is only the folder path, and it is used only in the
            // else branch below.
            string pathOfImage = this.workingDirectory + "/question images/" +
                                 questions.Tables["QuizQuestion"].Rows[currentQuestion]["QuestionImage"].ToString();
            // HTML ignores raw newlines, so they are turned into line breaks.
            string htmlText = qText.Replace("\n", "<br>");
            // The img tag is left out only when there is question text and no image file name.
            if (qText != "" && questions.Tables["QuizQuestion"].Rows[currentQuestion]["QuestionImage"].ToString() == "")
            {
                // currentQuestion is zero-based, and the heading shows it one-based.
                this.htmlEditor1.LoadHtml ("<html><head></head><body><h1>Question" + (currentQuestion + 1) + "</h1><p>" + htmlText + "</p></body></html>");
            }
            else
            {
                // Also reached when the question text is empty, so a question without text still
                // gets an image tag even if it has no image name.
                this.htmlEditor1.LoadHtml ("<html><head></head><body><h1>Question" + (currentQuestion + 1) + "</h1><p>" + htmlText + "</p>" + "<image src='" + pathOfImage + "'></img></body></html>");
            }

            //Text control logic
            if (this.currentQuestion == 0)
                this.PreviousQuestion.Visible = false;
            else
                this.PreviousQuestion.Visible = true;
            // On the last question, Finish takes the place of Next at the same location.
            if ((currentQuestion + 1) == this.questions.Tables["QuizQuestion"].Rows.Count)
            {
                // The else branch never hides Finish, so PreviousQuestion_Click hides it before
                // calling here.
                this.NextQuestion.Visible = false;
                this.Finish.Visible = true;
            }
            else
                this.NextQuestion.Visible = true;
        }

        private void StartQuiz_Click(object sender, System.EventArgs e)
        {
            // This is the DataSet bound in Quiz_Load.
            System.Data.DataSet quizTopics = ((System.Data.DataSet)(this.QuizTopicsGrid.DataSource));
            System.Data.DataTable table1 = quizTopics.Tables ["QuizTopic"];
            // The current cell is forced to column 0 of the selected row. That value is passed to
            // viewQuestions as the topic key.
            QuizTopicsGrid.CurrentCell = new DataGridCell(QuizTopicsGrid.CurrentRowIndex, 0);
            DataGridCell cell = QuizTopicsGrid.CurrentCell;
            try
            {
                QuizQuestionManager quizQuestionManager = new QuizQuestionManager(this.workingDirectory);
                // The grid sorts on a header click, so its row is looked up in the table.
                int row = table1.Rows.IndexOf(((System.Data.DataRowView)((CurrencyManager)this.BindingContext[quizTopics, "QuizTopic"]).List[cell.RowNumber]).Row);
                // Column 0 here indexes the DataRow itself, so the key is the value in the table's
                // first column; the result replaces any earlier quiz's questions.
                this.questions = quizQuestionManager.viewQuestions(table1.Rows[row][cell.ColumnNumber].ToString());
                // There is one answer slot per question, indexed like the question rows.
                this.studentAnswers = new string[questions.Tables["QuizQuestion"].Rows.Count];
                // At this point questions and studentAnswers have already been replaced, but the
                // topic view stays on screen.
                if (this.studentAnswers.Length == 0)
                {
                    MessageBox.Show("This topic has no questions yet. Please choose another topic.", "No Questions", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // DisplayQuestion runs after Next is shown so that, for a one-question quiz, it
                // can hide Next again and show Finish.
                this.pictureBox1.Visible = false;
                this.quizInstructions.Visible = false;
                this.QuizTopicsGrid.Visible = false;
                this.StartQuiz.Visible = false;
                this.htmlEditor1.Visible = true;
                this.groupBox1.Visible = true;
                this.NextQuestion.Visible = true;
                this.DisplayQuestion();
            }
            catch (IndexOutOfRangeException exception)
            {
                // If no listed topic is selected (there are none, or the blank new row is), looking
                // it up in the table throws this exception. The exception is only written to the console.
                System.Console.WriteLine(exception);
            }


        }

        /// <summary>
        /// Returns false when no button is checked, and in that case leaves the array unchanged.
        /// </summary>
        private bool AddToAnswerArray()
        {
            // Buttons are checked in order A to E; because they share a group box, normally only
            // one is checked.
            if (this.radioButtonA.Checked)
            {
                this.studentAnswers[this.currentQuestion] = "a";
                return true;
            }
            else if (this.radioButtonB.Checked)
            {
                this.studentAnswers[this.currentQuestion] = "b";
                return true;
            }
            else if (this.radioButtonC.Checked)
            {
                this.studentAnswers[this.currentQuestion] = "c";
                return true;
            }
            else if (this.radioButtonD.Checked)
            {
                this.studentAnswers[this.currentQuestion] = "d";
                return true;
            }
            else if (this.radioButtonE.Checked)
            {
                this.studentAnswers[this.currentQuestion] = "e";
                return true;
            }
            return false;
        }
        private void NextQuestion_Click(object sender, System.EventArgs e)
        {
            // An answer must be chosen before moving on. It is written at the current index, so it
            // has to be stored before the index is incremented.
            if (this.AddToAnswerArray ())
            {
                // The increment comes first so that DisplayQuestion renders the next row and sets
                // the buttons for that row.
                currentQuestion++;
                // The choice is cleared after rendering, so a question reached again through Next
                // shows no selection even if an answer is stored for it; only Previous restores
                // selections.
                DisplayQuestion();

                //Clear radio buttons selections
                this.radioButtonA.Checked = false;
                this.radioButtonB.Checked = false;
                this.radioButtonC.Checked = false;
                this.radioButtonD.Checked = false;
                this.radioButtonE.Checked = false;
            }
            else
                MessageBox.Show("Please select an answer before proceeding to the next question", "Choose an Answer!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void PreviousQuestion_Click(object sender, System.EventArgs e)
        {
            // Clearing first drops any unsaved choice on the current question, because Previous
            // does not store it.
            this.radioButtonA.Checked = false;
            this.radioButtonB.Checked = false;
            this.radioButtonC.Checked = false;
            this.radioButtonD.Checked = false;
            this.radioButtonE.Checked = false;

            // Finish is shown only on the last question; after stepping back Next must replace it,
            // and DisplayQuestion shows Next without hiding Finish.
            if (this.Finish.Visible)
                this.Finish.Visible = false;

            // Previous is hidden on question 0, so this never goes below zero from the button.
            currentQuestion--;
            DisplayQuestion();
            // This entry is always filled, since Next only advances after storing an answer. A
            // null value matches no case.
            switch (this.studentAnswers[currentQuestion])
            {
                case "a":
                    this.radioButtonA.Checked = true;
                    break;
                case "b":
                    this.radioButtonB.Checked = true;
                    break;
                case "c":
                    this.radioButtonC.Checked = true;
                    break;
                case "d":
                    this.radioButtonD.Checked = true;
                    break;
                case "e":
                    this.radioButtonE.Checked = true;
                    break;
            }
        }

        private void Finish_Click(object sender, System.EventArgs e)
        {
            // The counter goes up at the end of each Finish click, so the window is closed only on
            // the second click, after the results were shown.
            if (this.finishedPageLoad == 1)
            {
                this.Close();
                return;
            }
            // Finish itself stays visible, which makes the second, closing click possible.
            this.groupBox1.Visible = false;
            this.PreviousQuestion.Visible = false;
            //Instantiate a string variable
            string htmlResults =
                "<html><head>" +
                "<style type='text/css'>" +
                ".heading {font-family: 'Arial'; color:'white'} " +
                "</style>" +
                "</head>" +

                "<body>" +
                "<h1>Quiz Results</h1>" +
                "<table border = \'1\' cellspacing='0'>" +
                "<tr>" +
                "<td class = 'heading' bgcolor='blue'>Question Number</td>" +
                "<td class = 'heading' bgcolor='blue'>Your Answer</td>" +
                "<td class='heading' bgcolor='blue'>Result</td>" +
                "</tr>" +
                "///" +
                "</table>" +
                "<p>You scored \\\\\\ out of " + this.studentAnswers.Length + "</p>" +
                "</body></html>";
            // This starts null; concatenating null with a string yields just the string, so the
            // first row needs no special case.
            string answersSummary = null;
            int finalGrade = 0;
            // Next is hidden on the last question, so that question's choice is stored only here,
            // before scoring.
            this.AddToAnswerArray(); //Add last question to answer array
            // The row count equals studentAnswers.Length because the array was sized from it. If
            // no button was checked on the last question, its entry stays null, matches no
            // AnswerText, counts as wrong and prints as empty text.
            for (int i = 0; i < questions.Tables["QuizQuestion"].Rows.Count; i++)
            {
                // Answers are stored as the lowercase letters "a" to "e", so a question scores
                // only if its AnswerText holds that exact string.
                if (this.studentAnswers[i] == questions.Tables["QuizQuestion"].Rows[i]["AnswerText"].ToString())
                {
                    // A correct row shows tick.jpg and adds one to finalGrade, while a wrong row
                    // shows cross.gif.
                    answersSummary = answersSummary + "<tr><td>" + (i + 1) + "</td><td >Your answer was " + this.studentAnswers[i] + "</td><td><img src='" +
                        this.workingDirectory + "/question images/tick.jpg'></td></tr>";
                    finalGrade++;
                }
                else
                {
                    answersSummary = answersSummary + "<tr><td>" + (i + 1) + "</td><td>Your answer was " + this.studentAnswers[i] + "</td><td><img src='" +
                        this.workingDirectory + "/question images/cross.gif'></td></tr>";
                }
                Console.WriteLine(questions.Tables["QuizQuestion"].Rows[i]["AnswerText"].ToString());
            }

            // The row markup replaces the "///" marker in the table body. The score replaces the
            // "\\\" marker: the escaped "\\\\\\" in the template is three backslashes, the same as
            // the verbatim @"\\\". For example, 3 right out of 4 gives "You scored 3 out of 4".
            htmlResults = htmlResults.Replace("///", answersSummary);
            htmlResults = htmlResults.Replace(@"\\\", finalGrade.ToString());

            // The results replace the last question in the same HTML view.
            this.htmlEditor1.LoadHtml (htmlResults);
            foreach (string s in studentAnswers)
                System.Console.WriteLine(s + "is the answer");
            // This button is the only way back to the topic list after a quiz.
            this.QuizTopics.Visible = true;
            // This is reset so that the next quiz starts at its first question.
            currentQuestion = 0;
            // This sets the counter to 1, so the next Finish click closes the form unless Quiz
            // Topics resets it first.
            this.finishedPageLoad++;
        }

        /// <summary>
        /// Switches back to the topic list view, so that another quiz can be started.
        /// </summary>
        private void QuizTopics_Click(object sender, System.EventArgs e)
        {
            // This restores what StartQuiz_Click hid; questions and studentAnswers are kept until
            // the next Start Quiz replaces them.
            this.quizInstructions.Visible = true;
            this.StartQuiz.Visible = true;
            this.QuizTopicsGrid.Visible = true;
            this.htmlEditor1.Visible = false;
            this.pictureBox1.Visible = true;
            this.label1.Visible = true;
            this.PreviousQuestion.Visible = false;
            this.Finish.Visible = false;
            // The next quiz's first Finish click shows its results again.
            this.finishedPageLoad = 0;
        }
    }
}
