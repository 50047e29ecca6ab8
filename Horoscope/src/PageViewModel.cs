/*
 * Holds a text value and a command for a view to bind to. The command is created once in the
 * constructor and exposed read-only, and setting Text raises a change notification through
 * MemberNameExtensions.
 */
using System.Windows;

namespace Horoscope
{
    /// <summary>
    /// Test program XAML Templating
    /// </summary>
    public class PageViewModel : NotifyBase
    //試験用のViewModelクラス ユーザーの入力データクラスでもある
    {
        private RelayCommand _getXamlCommand; //CommandプロパティにバインドされるICommandクラス

        private string _Text = string.Empty;     // テキストボックスに入力された値

        //コンストラクタ
        public PageViewModel()
        {
            _getXamlCommand = new RelayCommand(GetXamlCommandMethod); //ICommandのRelayCommandクラスを初期化
        }

        public RelayCommand GetXamlCommand
        {
            get { return _getXamlCommand; }
        }
        
        public string Text
        {
            get { return _Text; }
            // The field is stored before the notification is raised, so listeners that read Text
            // see the new value; the notification fires on every set, even when the value is
            // unchanged.
            set { _Text = value; MemberNameExtensions.ApplyPropertyName(this, p => p.Text); }
        }

        private static void GetXamlCommandMethod()
        {
        }

    }
}
