/*
 * Wraps one of several dialog controls in a full-window Popup and hands back the user's choice as
 * an awaitable task. The constructor picks the control from the requested type, casts data to the
 * parameter type that control needs, sizes it to the window, and routes its Result event to close.
 * ShowAsync opens the popup and returns a task. close stores the control's result and hides the
 * popup, and the Closed handler then completes the task with whatever result is stored. While the
 * popup is open, a registered back handler hides it without storing a result, so the caller gets
 * Cancel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using JalleVik.Controls.PopupItems;
using JalleVik.Controls.PopupItems.MySettings;
using JalleVik.Utility;

namespace JalleVik.Controls
{
    public class PopupHelper
    {
        private Popup popup;
        private UserControl _ui;
        private TaskCompletionSource<IPopupResult> asynsource;
        private readonly double _screenWidth;
        private readonly double _screenHeight;
        private IPopupResult result;

       
        /// <summary>
        /// Precondition: data must be the parameter type the chosen case casts to, or the cast
        /// throws. title is passed only to the controls that take one, and selectedKeys is not used
        /// here.
        /// </summary>
        public PopupHelper(PopUpTypes type,object data,string title="",List<string> selectedKeys=null)
        {
            _screenWidth = Window.Current.Bounds.Width;
            _screenHeight = Window.Current.Bounds.Height;
            // A default Cancel result. ShowAsync replaces it before each show, so only a close
            // without ShowAsync would see this one.
            result = new IPopupResult(IPopupResultType.Cancel, null);
             
            switch (type)
            {
                case PopUpTypes.AddSelectPlayList:
                    var ap = new AddToPlaylist((PrameterHelperPlaylist)data);
                    ap.Result += (s, e) => close(e);
                    _ui = ap;
                    
                    break;
                    
                case PopUpTypes.ResendPin:
                    var p = new RequestPopup(title);
                    p.Result += (s, e) => close(e);
                    _ui = p;
                    break;

                case PopUpTypes.CallmePopup:
                    var c = new CallMePopup(title);
                    c.Result += (s, e) => close(e);
                    _ui = c;
                    break;
                case PopUpTypes.Register:
                    var r = new RegisterPopup();
                    r.Result += (s, e) => close(e);
                    _ui = r;
                    break;
                case PopUpTypes.ProfileChange:
                    var pc = new ProfileChange();
                    pc.Result += (s, e) => close(e);
                    _ui = pc;
                    break;
                case PopUpTypes.MusicSettingsPopup:
                    var ms = new MusicSettingsPopup(data,title);
                    ms.Result += (s, e) => close(e);
                    _ui = ms;
                    break;
                case PopUpTypes.downloadsettings:
                    var ds = new DownloadSettingPopup(data,title);
                    ds.Result += (s, e) => close(e);
                    _ui = ds;
                    break;
                case PopUpTypes.InputPopup:
                {
                    var inputData = (PrameterHelperDialogPopup) data;
                    var ip = new InputPopup(title, inputData.Message, inputData.LeftCommandText,
                        inputData.rightCommandText);
                    ip.Result += (s, e) => close(e);
                    _ui = ip;
                    break;
                }
                
                case PopUpTypes.HelloTune:
                {
                    var tunepopuparam = (PrameterHelperHelloTunePopup) data;
                    var tunepopup= new HelloTunePopup(tunepopuparam.Title,tunepopuparam.Price,tunepopuparam.data);
                    tunepopup.Result+=(s,e)=>close(e);
                    _ui = tunepopup;
                    break;
                }
                    
                    
            }
            // Width and height come from the window bounds read when the helper was built. A later
            // window resize does not change the popup's size.
            _ui.Height = _screenHeight;
            _ui.Width = _screenWidth;
            popup = new Popup();
            popup.Child = _ui;
            popup.Opened += popup_Opened;
            popup.Closed += popup_Closed;
        }

        void popup_Opened(object sender, object e)
        {
            // A back handler is registered on every open and removed in popup_Closed, so each open
            // is paired with exactly one removal.
            BackManager.AddBack().Backs += PopupHelper_Backs;

        }

        void PopupHelper_Backs(object sender, object e)
        {
            // Closing through back skips close, so the stored result stays the Cancel that
            // ShowAsync set.
            popup.IsOpen = false;
        }

      

        void popup_Closed(object sender, object e)
        {
            BackManager.RemoveBack();
            // TrySetResult is used instead of SetResult, so a second completion attempt on the
            // same source does not throw.
            asynsource.TrySetResult(result);
        }

        private void close(IPopupResult result)
        {
            // The result is stored before IsOpen is set to false, because closing raises
            // popup_Closed, which completes the task with this field.
            this.result = result;
            popup.IsOpen = false;
        }

        public Task<IPopupResult> ShowAsync(string ErrorMessage = null)
        {
            // A fresh source and a fresh Cancel result on each call, so the helper can be shown
            // again after it closes without handing back the previous choice.
            asynsource = new TaskCompletionSource<IPopupResult>();
            result = new IPopupResult(IPopupResultType.Cancel, null);

            // Opening raises popup_Opened, which registers the back handler. The returned task
            // finishes only when the popup closes, whether through the control or through back.
            popup.IsOpen = true;

            return asynsource.Task;
        }
    }

    /// <summary>
    /// Type tells Selected from Cancel. Data holds whatever the control attached, and it is null
    /// for the default Cancel built by the helper.
    /// </summary>
    public class IPopupResult : EventArgs
    {
        public IPopupResult()
        {

        }


        public IPopupResult(IPopupResultType type, object data = null)
        {
            this.Type = type;
            this.Data = data;
        }

        public IPopupResultType Type { get; set; }
        public object Data { get; set; }


    }

    /// <summary>
    /// Selected when the user chose something in the popup (Data says what), else Cancel.
    /// </summary>
    public enum IPopupResultType
    {
        Cancel,
        Selected
    }

    /// <summary>
    /// The popups PopupHelper can show, one per dialog control.
    /// </summary>
    public enum PopUpTypes
    {
        AddSelectPlayList,
        ResendPin,
        CallmePopup,
        Register,
        ProfileChange,
        MusicSettingsPopup,
        downloadsettings,
        InputPopup,
        HelloTune
    }

}
