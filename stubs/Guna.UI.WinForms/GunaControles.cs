// Stand-in for the Guna.UI.WinForms package, which is not served: the standard WinForms controls
// with the properties the designer files set; the colors of the base, border and check are shown,
// the hover and animation settings are only kept.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    public class GunaButton : Button
    {
        public GunaButton()
        {
            FlatStyle = FlatStyle.Flat;
        }

        public float AnimationHoverSpeed { get; set; }
        public float AnimationSpeed { get; set; }
        public Color BaseColor { get => BackColor; set => BackColor = value; }
        public Color BorderColor { get => FlatAppearance.BorderColor; set => FlatAppearance.BorderColor = value; }
        public int BorderSize { get => FlatAppearance.BorderSize; set => FlatAppearance.BorderSize = value; }
        public Color FocusedColor { get; set; }
        public Size ImageSize { get; set; }
        public Color OnHoverBaseColor { get; set; }
        public Color OnHoverBorderColor { get; set; }
        public Color OnHoverForeColor { get; set; }
        public Image OnHoverImage { get; set; }
        public Color OnPressedColor { get; set; }
        public int Radius { get; set; }

        public new HorizontalAlignment TextAlign
        {
            get => base.TextAlign == ContentAlignment.MiddleLeft ? HorizontalAlignment.Left : base.TextAlign == ContentAlignment.MiddleRight ? HorizontalAlignment.Right : HorizontalAlignment.Center;
            set => base.TextAlign = value == HorizontalAlignment.Left ? ContentAlignment.MiddleLeft : value == HorizontalAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
        }
    }

    public class GunaComboBox : ComboBox
    {
        /// <summary>
        /// El ComboBox estandar no admite fondo transparente; se conserva el fondo que tenia
        /// </summary>
        public override Color BackColor
        {
            get => base.BackColor;
            set { if (value != Color.Transparent) base.BackColor = value; }
        }

        public Color BaseColor { get; set; }
        public Color BorderColor { get; set; }
        public int BorderSize { get; set; }
        public Color FocusedColor { get; set; }
        public Color OnHoverItemBaseColor { get; set; }
        public Color OnHoverItemForeColor { get; set; }
        public int Radius { get; set; }

        /// <summary>
        /// DrawMode OwnerDrawFixed: los elementos se dibujan aqui
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, ForeColor, TextFormatFlags.Left);
            }
            base.OnDrawItem(e);
        }
    }

    public class GunaCheckBox : CheckBox
    {
        public Color BaseColor { get => BackColor; set => BackColor = value; }
        public Color CheckedOffColor { get; set; }
        public Color CheckedOnColor { get; set; }
        public Color FillColor { get; set; }
    }

    public class GunaElipse : Component
    {
        public GunaElipse(IContainer container)
        {
            container.Add(this);
        }

        public Control TargetControl { get; set; }
    }
}
