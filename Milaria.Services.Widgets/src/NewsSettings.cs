using System.Runtime.Serialization;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// NewsSettings
    ///
    /// <summary>
    /// ニュースの取得に関連した設定を保持するためのクラスです。
    /// </summary>
    /// 
    /// <remarks>
    /// Revision 2.5.8 までは、ニュースに関連した設定は Settings クラス
    /// に直接記述されていましたが、Revision 2.6.0 より応用性を上げる目的で、
    /// XxxSettings 単位で独立して扱うように分割しました。
    /// Settings クラスの各プロパティは、以前に保存されたレジストリなどとの
    /// 互換を保つために、DataMember 属性が指定されています。
    /// NewsSettings クラスをシリアライズした場合に、Settings クラスの
    /// DataMember 属性で指定した名前でのシリアライズを防止するため、
    /// 明示的に IgnoreDataMemberAttribute が設定されていません。
    /// </remarks>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class NewsSettings : ObservableProperty
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Notification
        ///
        /// <summary>
        /// ニュース取得時にトースト通知を行うかどうかを示す値を
        /// 取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "EnableNotify")]
        public bool Notification
        {
            get => _notification;
            set => SetProperty(ref _notification, value);
        }

        #region Fields
        /// <summary>
        /// A new instance has news notification on until a saved value replaces it.
        /// </summary>
        private bool _notification = true;
        #endregion
    }
}
