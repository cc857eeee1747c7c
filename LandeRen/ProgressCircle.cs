using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using static CyberLock.Utilities;

namespace CyberLock
{
	public class ProgressCircle : UserControl
	{
		private Timer _timer;

		private float _sweepAngle;
		private float _startAngle;
		private float _endAngle;
		private float _angleIncrement;
		private float _arcSizeIncrement;
		private bool _growing;

		private int _circleSize;
		private int _penThickness;

		internal int CircleSize
		{
			get { return _circleSize; }
			set
			{
				if (value > 0)
				{
					_circleSize = value;
					Size = new Size(_circleSize, _circleSize);
					Invalidate();
				}
			}
		}
		internal int PenThickness
		{
			get { return _penThickness; }
			set
			{
				if (value > 0)
				{
					_penThickness = value;
					Invalidate();
				}
			}
		}
		
		internal ProgressCircle(int circleSize, int penThickness)
		{
			_startAngle = 72;
			_endAngle = 288;
			_angleIncrement = 72;
			_arcSizeIncrement = 5f;
			_growing = true;

			InitializeComponent();

			CircleSize = circleSize;
			PenThickness = penThickness;

			_timer = new Timer();
			_timer.Interval = 20;
			_timer.Tick += OnTimerTick;
			_timer.Start();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			//disable background paint
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			//preparation
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.Clear(BackColor);

			//create the pen
			using (Pen p = new Pen(Color.White, _penThickness))
			{
				p.StartCap = LineCap.Round;
				p.EndCap = LineCap.Round;

				//draw the arc
				e.Graphics.DrawArc(
					p,
					_penThickness, _penThickness, _circleSize - 2 * _penThickness, _circleSize - 2 * _penThickness,
					_sweepAngle, _startAngle);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			//force the control be square
			Width = Height = _circleSize;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ProgressCircle
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.DoubleBuffered = true;
			this.Name = "ProgressCircle";
			this.Size = new System.Drawing.Size(16, 16);
			this.ResumeLayout(false);
		}
		#endregion

		private void OnTimerTick(object sender, EventArgs e)
		{
			if (_growing)
			{
				//this is to give the illusion of a spinning arc
				_sweepAngle = (_sweepAngle + 5) % 360;

				//gradually grow the arc at first...
				_startAngle += _arcSizeIncrement;
				if (_startAngle >= _endAngle)
				{
					//...and when the arc ends...
					_startAngle = _endAngle;

					//... change the direction...
					_growing = false;
				}
			}
			else
			{
				//continue the illusion of a spinning arc...
				_sweepAngle = (_sweepAngle + 12) % 360;

				//... but at a faster rate... this will be lag the arc
				_startAngle -= _arcSizeIncrement;
				if (_startAngle <= _angleIncrement)
				{
					//gradually shrink the arc at the end
					_startAngle = _angleIncrement;

					//start over
					_growing = true;
				}
			}

			//refresh the arc
			Invalidate();
		}
	}
}
