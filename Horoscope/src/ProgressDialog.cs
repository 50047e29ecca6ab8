using System.ComponentModel;
using System.Windows.Forms;

public sealed class ProgressDialog : Form
{
    private IContainer components;
    private ProgressBar progressBar;
    private Label progressLabel;
    public ProgressDialog()
    {
        InitializeComponent();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        this.progressBar = new ProgressBar();
        this.progressLabel = new Label();
        base.SuspendLayout();
        this.progressBar.Location = new System.Drawing.Point(7, 27);
        this.progressBar.Name = "progressBar1";
        this.progressBar.Size = new System.Drawing.Size(449, 23);
        this.progressBar.TabIndex = 0;
        this.progressLabel.AutoSize = true;
        this.progressLabel.Location = new System.Drawing.Point(13, 8);
        this.progressLabel.Name = "lblProgressText";
        this.progressLabel.Size = new System.Drawing.Size(66, 13);
        this.progressLabel.TabIndex = 1;
        this.progressLabel.Text = "Progress......";
        base.AutoScaleMode = AutoScaleMode.None;
        this.ClientSize = new System.Drawing.Size(465, 63);
        this.ControlBox = false;
        base.Controls.Add(this.progressLabel);
        base.Controls.Add(this.progressBar);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Name = "frmProgressDialog";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = " ";
        base.ResumeLayout(false);
        base.PerformLayout();
    }
    public void SetProgress(int value)
    {
        // BeginInvoke queues the assignment on the thread that owns the bar, so a worker thread
        // can report progress without blocking; the handle must already exist or the call throws.
        this.progressBar.BeginInvoke(new System.Action(delegate
        {
            this.progressBar.Value = value;
        }));
    }
    public void SetMarqueeMode(bool marquee)
    {
        if (marquee)
        {
            // Marquee animates without regard to Value, so percentages set meanwhile are not shown
            // until Blocks is restored.
            this.progressBar.Style = ProgressBarStyle.Marquee;
            return;
        }
        this.progressBar.Style = ProgressBarStyle.Blocks;
    }
    public void SetStatusText(string text)
    {
        // Unlike SetProgress this writes directly, so it must be called on the UI thread.
        this.progressLabel.Text = text;
    }
}
