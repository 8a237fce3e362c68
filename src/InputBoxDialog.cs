using System;
using System.Windows.Forms;

namespace LTE_Bitstream_Verification
{
    /// <summary>
    /// This is a class to simulate the visual basic InputBox function which no longer exits in C#
    /// </summary>
    public partial class InputBoxDialog : Form
    {
        /// <summary>
        /// Offer a way how to enter arbitrary values to the program
        /// </summary>
        /// <param name="title">The title of the dialog box</param>
        /// <param name="prompt">The text which tells us what we shall enter</param>
        /// <param name="defaultValue">Our default value</param>
        /// <returns>The entered value from the user</returns>
        public static string InputBox(string title, string prompt, string defaultValue)
        {
            InputBoxDialog ibd = new InputBoxDialog();
            ibd.Title = title;
            ibd.Prompt = prompt;
            ibd.Result = defaultValue;
            ibd.ShowDialog();
            string retVal = ibd.Result;
            ibd.Close();
            return retVal;
        }

        /// <summary>
        /// The constructor of this class
        /// </summary>
        private InputBoxDialog()
        {
            InitializeComponent();
        }

        private void InputBoxDialog_Load(object sender, EventArgs e)
        {
            this.Text = Title;
            inputPrompt.Text = Prompt;
            inputTextBox.Text = Result;
            inputTextBox.SelectAll();
            inputTextBox.Focus();
            // Cleared after the default is copied into the text box, so closing the dialog any way
            // other than OK makes InputBox return an empty string instead of the default.
            Result = "";
        }

        private void inputOkButton_Click(object sender, EventArgs e)
        {
            // This is the only place Result takes the typed text. Enter also lands here because
            // this button is the form's AcceptButton.
            Result = inputTextBox.Text;
            Close();
        }
    }
}
