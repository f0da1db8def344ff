/*
 * Builds two XpProgressBar controls with fixed styling and drives each with its own
 * System.Timers.Timer, so each bar's position bounces between its minimum and maximum. Only prog1
 * is handed out, through progBar. Both timers are enabled inside the constructor, so the animation
 * starts as soon as an instance exists.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Framework.Controls;

namespace LMView
{
	public class objProgressBar
	{
		//Variables
		private System.Timers.Timer timer1;
		private System.Timers.Timer timer3;
		private XpProgressBar prog1;
		private XpProgressBar prog3;
		/// <summary>
		/// c1 and c3 track each bar's position; p1 and p3 are the step direction, +1 or -1.
		/// </summary>
		private int c1, c3, p1 = 1, p3 = 1;
		
		public objProgressBar()
		{
			//Create various progress bar
			prog1 = new XpProgressBar();
			
			prog3 = new XpProgressBar();
			
			//Create timers
			timer1 = new System.Timers.Timer();
			
			timer3 = new System.Timers.Timer();
			
			//Initialize timers & progress bars
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			// 
			// XpProgressBar
			// 
			this.prog1.ColorBackGround = System.Drawing.Color.White;
			this.prog1.ColorBarBorder = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(240)), ((System.Byte)(170)));
			this.prog1.ColorBarCenter = System.Drawing.Color.FromArgb(((System.Byte)(10)), ((System.Byte)(150)), ((System.Byte)(10)));
			this.prog1.ColorText = System.Drawing.Color.Black;
			this.prog1.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.prog1.GradientStyle = Framework.Controls.GradientMode.Normal;
			this.prog1.Location = new System.Drawing.Point(0, 0);
			this.prog1.Name = "prog1";
			this.prog1.Position = 20;
			this.prog1.PositionMax = 100;
			this.prog1.PositionMin = 0;
			this.prog1.Size = new System.Drawing.Size(500, 35);
			this.prog1.TabIndex = 5;
			this.prog1.Text = "Searching for LM on Port COM1";
			// 
			// XpProgressBar3
			// 
			this.prog3.ColorBackGround = System.Drawing.Color.White;
			this.prog3.ColorBarBorder = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(240)), ((System.Byte)(170)));
			this.prog3.ColorBarCenter = System.Drawing.Color.FromArgb(((System.Byte)(10)), ((System.Byte)(150)), ((System.Byte)(10)));
			this.prog3.ColorText = System.Drawing.Color.Black;
			this.prog3.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.prog3.Location = new System.Drawing.Point(16, 144);
			this.prog3.Name = "prog3";
			this.prog3.Position = 35;
			this.prog3.PositionMax = 100;
			this.prog3.PositionMin = 0;
			this.prog3.Size = new System.Drawing.Size(336, 35);
			this.prog3.SteepDistance = ((System.Byte)(0));
			this.prog3.SteepWidth = ((System.Byte)(3));
			this.prog3.TabIndex = 7;
			this.prog3.Text = "Searching for LM on Port COM1";
			// 
			timer1.Enabled = true;
			timer1.Interval = 70;
			timer1.Elapsed += new ElapsedEventHandler(this.timer1_Elapsed);
			// Ticks every 70 ms; SynchronizingObject marshals Elapsed onto the thread that owns
			// prog1, so the control is updated on its own thread.
			timer1.SynchronizingObject = prog1;
			
			// timer3 keeps the default 100 ms interval and has no SynchronizingObject, so its
			// Elapsed runs on a thread-pool thread.
			timer3.Enabled = true;
			timer3.Elapsed += new ElapsedEventHandler(this.timer3_Elapsed);
			
			
			// Seeds the counters from the starting positions, 20 and 35, which the tick handlers
			// then step from.
			Sample_Animation_Load();

            ((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();

		}
		
		private void Sample_Animation_Load()
		{
			c1 = prog1.Position;
			c3 = prog3.Position;
		}
		
		private void timer1_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Direction flips only when the counter lands exactly on a bound: from 20 it climbs to
			// 100, steps down to 0, then climbs again.
			if( c1 == prog1.PositionMax ) p1 = -1;
			else if( c1 == prog1.PositionMin ) p1 = 1;
			c1 += p1;
			prog1.Position = c1;
		}
		
		private void timer3_Elapsed(object sender, ElapsedEventArgs e)
		{
			if( c3 == prog3.PositionMax ) p3 = -1;
			else if( c3 == prog3.PositionMin ) p3 = 1;
			c3 += p3;
			prog3.Position = c3;
		}
		
		public XpProgressBar progBar()
		{
			return prog1;
		}
	}
}
