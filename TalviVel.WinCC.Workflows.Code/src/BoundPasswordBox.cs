/*
 * Lets a PasswordBox's Password be data-bound through the attached string property BoundPassword,
 * copying in both directions. A new bound value is written into the box by the change callback,
 * which also subscribes to PasswordChanged. Typing then writes the box's text back into
 * BoundPassword. The static _updating flag, shared by every box, stops that write-back from being
 * copied into the box again.
 */
using System.Windows;
using System.Windows.Controls;

namespace TalviVel.WinCC.Workflows.Code
{
    public class BoundPasswordBox
    {
        public static string GetBoundPassword(DependencyObject d)
        {
            return (string)d.GetValue(BoundPasswordProperty);
        }

        public static void SetBoundPassword(DependencyObject d, string value)
        {
            d.SetValue(BoundPasswordProperty, value);
        }

        private static bool _updating = false;

        public static readonly DependencyProperty BoundPasswordProperty =
            DependencyProperty.RegisterAttached("BoundPassword", typeof(string), typeof(BoundPasswordBox),
                new FrameworkPropertyMetadata(string.Empty, OnBoundPasswordChanged));

        private static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox box = d as PasswordBox;
            if (box != null)
            {
                // remove the handler to avoid memory leaks
                box.PasswordChanged -= PasswordChanged;
            }

            if (e.NewValue != null)
            {
                // During the write-back the box already holds this text, so reassigning it is
                // skipped.
                if (!_updating)
                {
                    box.Password = e.NewValue.ToString();
                }
            }
            else
            {
                box.Password = string.Empty;
            }

            // Removing the handler before adding it leaves one subscription per box, however often
            // the value changes.
            box.PasswordChanged += PasswordChanged;
        }

        private static void PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox password = sender as PasswordBox;
            // set a flag to indicate that we're updating the password
            _updating = true;
            // push the new password into the BoundPassword property
            SetBoundPassword(password, password.Password);
            _updating = false;
        }
    }
}
