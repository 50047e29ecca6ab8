using System.Windows.Forms;

/// <summary>
/// The two-mode dialog that FrmTableCreate, Fixedpagelayout and FrmShow use: first a question with
/// Yes and No, or Yes, No and Yes to All (layout mode 1: messageLabel and buttonPanel), then, on
/// the same form, the progress of the work that follows (layout mode 0: groupBox with progressBar).
/// Its designer part is not in the sources; the controls are the plainest that the callers use.
/// </summary>
public sealed class ProgressDialog2 : Form
{
    public GroupBox groupBox;
    public ProgressBar progressBar;
    public Panel buttonPanel;
    public Label messageLabel;
    private Button yesButton;
    private Button noButton;
    private Button allButton;

    public ProgressDialog2()
    {
        this.groupBox = new GroupBox();
        this.progressBar = new ProgressBar();
        this.buttonPanel = new Panel();
        this.messageLabel = new Label();
        this.yesButton = new Button();
        this.noButton = new Button();
        this.allButton = new Button();
        this.SuspendLayout();
        this.progressBar.Location = new System.Drawing.Point(7, 20);
        this.progressBar.Size = new System.Drawing.Size(435, 23);
        this.groupBox.Location = new System.Drawing.Point(7, 4);
        this.groupBox.Size = new System.Drawing.Size(449, 53);
        this.groupBox.Controls.Add(this.progressBar);
        this.messageLabel.AutoSize = true;
        this.messageLabel.Location = new System.Drawing.Point(13, 10);
        this.yesButton.Text = "Yes";
        this.yesButton.DialogResult = DialogResult.Yes;
        this.yesButton.Location = new System.Drawing.Point(290, 4);
        this.noButton.Text = "No";
        this.noButton.DialogResult = DialogResult.No;
        this.noButton.Location = new System.Drawing.Point(370, 4);
        this.allButton.Text = "Yes to All";
        this.allButton.DialogResult = DialogResult.Abort;
        this.allButton.Location = new System.Drawing.Point(210, 4);
        this.allButton.Visible = false;
        this.buttonPanel.Location = new System.Drawing.Point(0, 30);
        this.buttonPanel.Size = new System.Drawing.Size(465, 33);
        this.buttonPanel.Controls.Add(this.yesButton);
        this.buttonPanel.Controls.Add(this.noButton);
        this.buttonPanel.Controls.Add(this.allButton);
        this.ClientSize = new System.Drawing.Size(465, 63);
        this.ControlBox = false;
        this.Controls.Add(this.groupBox);
        this.Controls.Add(this.messageLabel);
        this.Controls.Add(this.buttonPanel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// 1 shows the question (message and buttons), 0 the progress bar.
    /// </summary>
    public void SetLayoutMode(int mode)
    {
        this.messageLabel.Visible = mode == 1;
        this.buttonPanel.Visible = mode == 1;
        this.groupBox.Visible = mode == 0;
    }

    public void ShowYesNoButtons()
    {
        this.yesButton.Visible = true;
        this.noButton.Visible = true;
        this.AcceptButton = this.yesButton;
        this.CancelButton = this.noButton;
    }

    /// <summary>
    /// The question over the progress bar with Yes, No and Yes to All; Yes to All answers Abort
    /// (Fixedpagelayout then stops asking).
    /// </summary>
    public void ShowAllButtons()
    {
        this.ShowYesNoButtons();
        this.allButton.Visible = true;
        this.messageLabel.Visible = true;
        this.buttonPanel.Visible = true;
    }
}
