using System;
using System.Windows;
using System.Windows.Controls;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for CalendarUserControl.xaml
    /// </summary>
    public class CalendarUserControl : UserControl, System.Windows.Markup.IComponentConnector
    {
        internal System.Windows.Controls.Grid M101_grid;
        internal System.Windows.Controls.Viewbox CCGrid;
        internal System.Windows.Controls.Grid M6_dategrid;
        internal System.Windows.Controls.Viewbox M7_datemonthgrid;
        internal System.Windows.Controls.Label M8_monthlabel;
        internal System.Windows.Controls.Viewbox M9_dateyeargrid;
        internal System.Windows.Controls.Grid M10_yearlabelgrid;
        private bool _contentLoaded;

        #region Auto-Generated Code
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            System.Uri resourceLocater = new System.Uri("/DrariVo;component/calendar/calendarusercontrol.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.M101_grid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 2:
                    this.CCGrid = ((System.Windows.Controls.Viewbox)(target));
                    return;
                case 3:
                    this.M6_dategrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 4:
                    this.M7_datemonthgrid = ((System.Windows.Controls.Viewbox)(target));
                    return;
                case 5:
                    this.M8_monthlabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 6:
                    this.M9_dateyeargrid = ((System.Windows.Controls.Viewbox)(target));
                    return;
                case 7:
                    this.M10_yearlabelgrid = ((System.Windows.Controls.Grid)(target));
                    return;
            }
            this._contentLoaded = true;
        }
        #endregion
    }
}
