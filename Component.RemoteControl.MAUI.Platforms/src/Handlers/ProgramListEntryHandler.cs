using Android.Graphics.Drawables;
using Android.Views;

using AndroidX.AppCompat.Widget;

using Component.RemoteControl.MAUI.Controls;

using Microsoft.Maui.Handlers;

using PlatformView = AndroidX.AppCompat.Widget.AppCompatEditText;

namespace Component.RemoteControl.MAUI.Platforms.Handlers
{
    public class ProgramListEntryHandler : EntryHandler, IDisposable
    {

        #region 初始化 -- CreatePlatformView() 创建原生视图
#if ANDROID
        protected override PlatformView CreatePlatformView()
        {
            return new PlatformView(Context);
        }
#endif

        #endregion

        #region 初始化 -- ConnectHandler(PlatformView) 初始化事件处理程序

        /// <summary>
        /// One callback instance serves both selection and insertion modes. The handler owns it and
        /// releases it in Dispose.
        /// </summary>
        readonly CustomSelectionActionModeCallback actionModeCallback = new CustomSelectionActionModeCallback();
#if ANDROID
        protected override void ConnectHandler(PlatformView platformView)
#else
        protected void ConnectHandler(PlatformView platformView)
#endif
        {
            base.ConnectHandler(platformView);

            if (platformView is not null)
            {
                platformView.Background = new ColorDrawable(Android.Graphics.Color.Transparent); //背景透明
                platformView.CustomSelectionActionModeCallback = actionModeCallback; //自定义文字选择弹窗
                platformView.CustomInsertionActionModeCallback = actionModeCallback; //自定义文字粘贴弹窗
                platformView.LongClickable = false; //禁止长按
                // Places the caret after the last character, so a box with "abc" gets selection
                // index 3.
                platformView.SetSelection(platformView.Text.Length); //光标移至最后
            }
        }

        #endregion

        #region 卸载 -- Dispose() 释放(手动)资源

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true.
            actionModeCallback?.Dispose();
        }

        #endregion

        #region actionModeCallback

        /// <summary>
        /// Every hook declines, so the action mode never starts and OnDestroyActionMode has nothing
        /// to undo.
        /// </summary>
        public class CustomSelectionActionModeCallback : ActionMode.Callback2
        {
            public override bool OnActionItemClicked(ActionMode? mode, IMenuItem? item)
            {
                return false;
            }
            public override bool OnCreateActionMode(ActionMode? mode, IMenu? menu)
            {
                // Returning false here cancels the action mode, so no copy, paste or selection
                // menu is shown.
                return false;
            }
            public override void OnDestroyActionMode(ActionMode? mode)
            {
                
            }
            public override bool OnPrepareActionMode(ActionMode? mode, IMenu? menu)
            {
                return false;
            }
        }
        #endregion
    }
}
