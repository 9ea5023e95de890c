using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing;

namespace PDFSnSLib
{
	/* 
	 * Класс ComboBoxAdapter представляет из себя выпадающий список.
	*/
	public class ComboBoxAdapter : ComboBox
	{
		// имя
		private string m_name;
		// с этой формы будем ориентироваться
		private AcroFields m_acroForm;
		// Item, содержащий текст кнопки
		private AcroFields.Item m_item;
		// ассоциированное поле TextField
		private TextField m_textField;
		// подсказка для выбранной кнопки
		private string m_toolTip;
		// номер страницы
		private int m_pageNumber;
		// является ли объект обязательным для заполнения
		private bool m_required;
		// выравнивание
		private HorizontalAlignment m_textAlign;
		// является ли объект доступным только для чтения
		private bool m_readOnly;
		
		// является ли объект доступным только для чтения
		public bool ReadOnly {
			get { return m_readOnly; }
			set { m_readOnly = value; }
		}		
		
		// выравнивание
		public HorizontalAlignment TextAlign {
			get { return m_textAlign; }
			set { m_textAlign = value; }
		}		
		
		// обязательность
		public bool Required {
			get { return m_required; }
			set { m_required = value; }
		}		
		
		// страница
		public int PageNumber
		{
			get { return m_pageNumber; }
			set
			{
				m_pageNumber = value;
			}
		}		
		
		// подсказка
		public string Tooltip {
			get { return m_toolTip; }
			set { m_toolTip = value; }
		}		
		
		// конструктор без параметров
		public ComboBoxAdapter()
		{
		}	
		
		// конструктор по имени поля формы
		public ComboBoxAdapter(string name, TextField textField, AcroFields acroFields)
		{
			// установить нужные параметры
			m_name = name;// по имени полей формы AcroFields
			m_acroForm = acroFields;// обратиться к этой форме
			m_item = acroFields.GetFieldItem(name);// получить Item, чтобы иметь к нему доступ из метода Render
			this.Name = name;// установить имя
			m_textField = textField;// требуется ассоциированное текстовое поле
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
		
		// настройка отрисовки элементов
		private void CustomInitializeComponent()
		{
			DrawMode = DrawMode.OwnerDrawVariable;
			this.Name = m_name;
			this.DropDownWidth = this.Size.Width;
			this.DropDownStyle = ComboBoxStyle.DropDown;
			this.DrawItem += HandleDrawItem;
			this.MeasureItem += new MeasureItemEventHandler(ComboBoxAdapter_MeasureItem);
		}
		
		// изменение размеров
		private void ComboBoxAdapter_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			if (this.InvokeRequired) {
				this.Invoke(new MeasureItemEventHandler(ComboBoxAdapter_MeasureItem), null);
				return;
			}
			e.ItemHeight = this.Size.Height;
			e.ItemWidth = 260; // 260 is just magic number, but WIDTH property it is minimum width DropDown, but not RECTANGLE.WIDTH
		}
		
		// отрисовка выбранного элемента
		protected void HandleDrawItem(object sender, DrawItemEventArgs e)
		{
			if (this.InvokeRequired) {
				this.Invoke(new DrawItemEventHandler(HandleDrawItem), null);
				return;
			}
			e.DrawBackground();
			e.Graphics.DrawString((string)Items[e.Index], base.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
			e.DrawFocusRectangle();
		}
	}
}
