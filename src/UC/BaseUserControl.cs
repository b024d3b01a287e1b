/*
 * Base class for the program's user controls, supplying bindable state and mouse-press feedback.
 * Each property setter stores its value in a protected field and raises PropertyChanged with the
 * property's name, so XAML bindings refresh. AttachEventsNormal hooks an element's mouse events to
 * handlers that dim it while pressed or when the pointer is away. Those handlers also shrink a
 * pressed control's font by one and restore it from a per-control cache on release. Subclasses
 * report clicks through OnClickMouseInvoke, which forwards an event code and data to OnClickMouse
 * subscribers.
 */
using AlneVel.UC.Panel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AlneVel.UC
{
    public class BaseUserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Handlers receive an event code chosen by the raiser, an arbitrary data object, and the
        /// original sender and event arguments.
        /// </summary>
        public delegate void OnClickMouseDelegate(string eventCode, object data, object sender, EventArgs e);
        public event OnClickMouseDelegate OnClickMouse;

        protected string labelText;
        protected string status;
        protected ImageSource statusImage;
        protected ImageSource statusImage2;
        protected ImageSource statusImage3;
        protected Brush backgroundBrush;
        protected string labelText2;
        protected string labelText3;
        protected bool selected;
        protected bool enabled;
        protected string imageCode;
        protected string keyCode;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing without subscribers. The
        /// setters pass string literals that must match the property names; after a rename,
        /// bindings to that property stop updating.
        /// </summary>
        public void invokePropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        /// <summary>
        /// 基本三行字符的设置，在左边部分
        /// </summary>
        public virtual String LabelText
        {
            get
            {
                return labelText;
            }
            // Every setter raises PropertyChanged even when the new value equals the old one.
            set
            {
                this.labelText = value;
                this.invokePropertyChanged("LabelText");
            }
        }

        public virtual String LabelText2
        {
            get
            {
                return labelText2;
            }
            set
            {
                this.labelText2 = value;
                this.invokePropertyChanged("LabelText2");
            }
        }
        public virtual String LabelText3
        {
            get
            {
                return labelText3;
            }
            set
            {
                this.labelText3 = value;
                this.invokePropertyChanged("LabelText3");
            }
        }
        public virtual String Status
        {
            get
            {
                return status;
            }
            set
            {
                this.status = value;
                this.invokePropertyChanged("Status");
            }
        }

        public virtual ImageSource StatusImage
        {
            get
            {
                return statusImage;
            }
            set
            {
                this.statusImage = value;
                this.invokePropertyChanged("StatusImage");
            }
        }
        public virtual ImageSource StatusImage2
        {
            get
            {
                return statusImage2;
            }
            set
            {
                this.statusImage2 = value;
                this.invokePropertyChanged("StatusImage2");
            }
        }
        public virtual ImageSource StatusImage3
        {
            get
            {
                return statusImage3;
            }
            set
            {
                this.statusImage3 = value;
                this.invokePropertyChanged("StatusImage3");
            }
        }
        public virtual Brush BackgroundBrush
        {
            get
            {
                return backgroundBrush;
            }
            set
            {
                this.backgroundBrush = value;
                this.invokePropertyChanged("BackgroundBrush");
            }
        }

        public virtual bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                this.selected = value;
                this.invokePropertyChanged("Selected");
            }
        }
        /// <summary>
        /// A plain field-backed property, separate from UIElement.IsEnabled; setting it does
        /// nothing here beyond raising PropertyChanged.
        /// </summary>
        public virtual bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                this.enabled = value;
                this.invokePropertyChanged("Enabled");
            }
        }
        public virtual String ImageCode
        {
            get
            {
                return imageCode;
            }
            set
            {
                this.imageCode = value;
                this.invokePropertyChanged("ImageCode");
            }
        }
        public virtual String KeyCode
        {
            get
            {
                return keyCode;
            }
            set
            {
                this.keyCode = value;
                this.invokePropertyChanged("KeyCode");
            }
        }

        //普通label化的点击事件响应
        public void AttachEventsNormal(UIElement element)
        {
            // Nothing detaches these handlers; calling this twice for one element attaches each
            // handler twice.
            element.MouseEnter += UIElement_MouseEnter;
            element.MouseLeave += UIElement_MouseLeave;
            element.MouseLeftButtonDown += UIElement_MouseLeftButtonDown;
            element.MouseLeftButtonUp += UIElement_MouseLeftButtonUp;
        }
        /// <summary>
        /// Each control's own size, cached at its first press or release.
        /// </summary>
        protected Dictionary<Control, double> oralFontSizes = new Dictionary<Control, double>();
        /// <summary>
        /// Acts on e.Source rather than sender, so the change lands on the element reported as the
        /// event's source, which can be a child of the element the handler was attached to. With a
        /// cached size of 14 the font becomes 13. A second press without a release still gives 13,
        /// because the size is always taken from the cache rather than from the current value.
        /// </summary>
        protected void UIElement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is UIElement) ((UIElement)e.Source).Opacity = 0.9;
            if (e.Source is Control)
            {
                if (!oralFontSizes.ContainsKey((Control)e.Source)) oralFontSizes[(Control)e.Source] = ((Control)e.Source).FontSize;
                ((Control)e.Source).FontSize = oralFontSizes[(Control)e.Source] - 1;
            }
        }
        /// <summary>
        /// Caches the size here too, so a release whose press was not seen leaves the font
        /// unchanged; after a press it restores 13 back to 14. Opacity stays at 0.9 until the
        /// pointer leaves (0.85) or enters again (1).
        /// </summary>
        protected void UIElement_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is Control)
            {
                if (!oralFontSizes.ContainsKey((Control)e.Source)) oralFontSizes[(Control)e.Source] = ((Control)e.Source).FontSize;
                ((Control)e.Source).FontSize = oralFontSizes[(Control)e.Source];
            }
        }

        protected void UIElement_MouseLeave(object sender, MouseEventArgs e)
        {
            if (e.Source is UIElement) ((UIElement)e.Source).Opacity = 0.85;
        }

        protected void UIElement_MouseEnter(object sender, MouseEventArgs e)
        {
            if (e.Source is UIElement) ((UIElement)e.Source).Opacity = 1;
        }

        /// <summary>
        /// Lets subclasses raise OnClickMouse with their own event code; with no subscribers it
        /// does nothing.
        /// </summary>
        public void OnClickMouseInvoke(String eventCode, object data, object sender, EventArgs e)
        {
            if (OnClickMouse != null)
            {
                OnClickMouse(eventCode, data, sender, e);
            }
        }
        /// <summary>
        /// Lets a caller check whether any handler is subscribed before raising the event.
        /// </summary>
        public Boolean HasOnClickMouse
        {
            get
            {
                return OnClickMouse != null;
            }
        }

    }
}
