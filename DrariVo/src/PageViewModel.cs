/*
 * A page view model with a Text property that raises a change notification on every assignment,
 * even when the value is unchanged. It also exposes one command, which is built in the constructor
 * around an empty action.
 */
namespace DrariVo
{
    /// <summary>
    /// Simple ViewModel for a page.
    /// </summary>
    public class PageViewModel : NotifyPropertyChangedBase
    {
        #region Fields
        XamlCommand _xcmdscm;
        private string _text = string.Empty;
        #endregion 

        #region Constructor
        public PageViewModel()
        {
            // The command is created once here, so GetXamlCommand returns the same instance for
            // the whole life of the view model.
            this.SetXamlCommand(new XamlCommand(ActionMethod));
        }
        #endregion
        public XamlCommand GetXamlCommand { get { return this._xcmdscm; } }
        private void SetXamlCommand(XamlCommand cmd)
        {
            this._xcmdscm = cmd;
        }
        #region Public Properties
        public string Text
        {
            get { return this._text; }
            set
            {
                this._text = value;
                NotifyPropertyChanged(nameof(Text));
            }
        }
        #endregion
        /// <summary>
        /// Has an empty body, so running the command has no effect.
        /// </summary>
        static void ActionMethod() { }
    }
}
