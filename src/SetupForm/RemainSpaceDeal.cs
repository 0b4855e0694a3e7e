/*
 * Shows a dialog that reports a remote device's storage use as a drawn bar and lets the user
 * delete program content under one storage directory through the netClient connection. A
 * constructor either parses the sizes from a space line or receives them in MB, takes the
 * directory, and then paints a gradient label and the usage bar. A clean button starts a worker
 * thread only when no clean is running and neither its category nor the whole directory has
 * already been cleaned. The worker sends delete and sync commands, queries space again and stores
 * the new sizes with the cleanOver flag. timer1 ticks every 10 ms, animates the label and picks up
 * cleanOver, then reports the freed space and arms timer2, whose single tick redraws the bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Drawing.Drawing2D;
using elvelia.CControl;


namespace elvelia.SetupForm
{
	public class RemainSpaceDeal:Form
	{
		/// <summary>
		/// Usage bar canvas, sized to match panel1 (300 by 45), which shows it stretched.
		/// </summary>
		private Bitmap backBit=new Bitmap(300,45);
		private Bitmap labelBackBit;
		private Bitmap labelTempBackBit;
		/// <summary>
		/// Connection handle passed unchanged to every netClient call.
		/// </summary>
		nint connectDC;
		/// <summary>
		/// Total and free capacity in MB, computed as block size times block count divided by
		/// 1048576.
		/// </summary>
		public long totalRapacity;
		public long freeRapacity;
		/// <summary>
		/// Filled by a worker thread after a clean, then read by timer1_Tick.
		/// </summary>
		long totalRapacityAfterClean;
		long freeRapacityAfterClean;
		long fileSize;
		string space;
		string cleanDirectory="";
		/// <summary>
		/// Horizontal offset at which timer1 draws the gradient strip into the label; it cycles
		/// from -160 up to 140.
		/// </summary>
		int colorIndex=-160;
		/// <summary>
		/// Set by a worker when the post-clean sizes were parsed; timer1_Tick consumes it and
		/// clears it.
		/// </summary>
		bool cleanOver;
		/// <summary>
		/// Guards against a second worker starting while one is running.
		/// </summary>
		bool cleaning;
		/// <summary>
		/// Pixels colorIndex advances per tick: 1 when idle and 10 while cleaning.
		/// </summary>
		int speed=1;


		/// <summary>
		/// Set per category once its delete commands are sent, so that category's button does
		/// nothing afterwards; allHaveCleaned blocks every button.
		/// </summary>
		bool normalHaveCleaned;
		bool timingHaveCleaned;
		bool obligateHaveCleaned;
		bool allHaveCleaned;

		#region

		private System.ComponentModel.IContainer components;
		private Label lblTip;
		private Label lblSpace;
		private Panel panel1;
		private elvelia.CControl.ccFilletButton obligateClean;
        private CControl.ccFilletButton normalClean;
        private CControl.ccFilletButton timingClean;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private Label clear;
        private ccFilletButton allClean;
        private ccFilletButton exitClean;
        #endregion

        /// <summary>
        /// space is a space-separated line of block size, total blocks, free blocks and directory;
        /// fileLength is kept in KB.
        /// </summary>
        public RemainSpaceDeal(nint connectDC,string space,long fileLength,string sip)
		{

			InitializeComponent();

            this.connectDC = connectDC;
            this.space = space;

            Text = sip + ":" + DataCenter.GetValueByKey("spaceClean", 3);
            obligateClean.Text = DataCenter.GetValueByKey("obligateClean", 3);
            normalClean.Text = DataCenter.GetValueByKey("normalClean", 3);
            timingClean.Text = DataCenter.GetValueByKey("timingClean", 3);
            allClean.Text = DataCenter.GetValueByKey("allClean", 3);
            exitClean.Text = DataCenter.GetValueByKey("exitClean", 3);

            fileSize=fileLength / 1024;


			// If space is null or has fewer than four fields, both capacities stay 0 and
			// cleanDirectory stays empty, so every clean stops at the directory check.
			if(space!=null)
			{
				string [] spaceArrary=space.Split(' ');
				if(spaceArrary!=null && spaceArrary.Length>=4)
				{
					long blocksize;
					// An unparsable field leaves 0. For example, 4096 and 262144 give
					// 4096*262144/1048576 = 1024 MB.
					long.TryParse(spaceArrary[0],out blocksize);

					long fsize;
					long.TryParse(spaceArrary[1],out fsize);
					totalRapacity =(blocksize* fsize)/1048576;

					long ffree;
					long.TryParse(spaceArrary[2],out ffree);
					freeRapacity=(blocksize*ffree)/1048576;

					cleanDirectory=spaceArrary[3];
				}
			}
			// The label starts by showing used MB, meaning total minus free.
			clear.Text=DataCenter.GetValueByKey("spaceUsed",3)+(totalRapacity-freeRapacity) +"M" ;
			initialLabelBack();
			initialBack();

		}

		/// <summary>
		/// Takes capacities already in MB, so only the directory is read from space.
		/// </summary>
		public RemainSpaceDeal(nint connectDC,string space,long totalRapacityAfterClean,long freeRapacityAfterClean,long fileLength,string sip)
		{

			InitializeComponent();

			this.connectDC=connectDC;
			this.space=space;
            Text = sip + ":" + DataCenter.GetValueByKey("spaceClean", 3);
            obligateClean.Text = DataCenter.GetValueByKey("obligateClean", 3);
            normalClean.Text = DataCenter.GetValueByKey("normalClean", 3);
            timingClean.Text = DataCenter.GetValueByKey("timingClean", 3);
            allClean.Text = DataCenter.GetValueByKey("allClean", 3);
            exitClean.Text = DataCenter.GetValueByKey("exitClean", 3);

			fileSize=fileLength/1024;

			totalRapacity =totalRapacityAfterClean;
			freeRapacity=freeRapacityAfterClean;

			if(space!=null)
			{
				string [] spaceArrary=space.Split(' ');
				if(spaceArrary!=null && spaceArrary.Length>=4)
				{
					cleanDirectory=spaceArrary[3];

				}
			}

			clear.Text=DataCenter.GetValueByKey("spaceUsed",3)+(totalRapacity-freeRapacity) +"M" ;
			initialLabelBack();
			initialBack();

		}

		/// <summary>
		/// Paints a 160-pixel horizontal gradient into labelTempBackBit once; timer1_Tick later
		/// copies it at moving offsets into labelBackBit to make the colour flow across the label.
		/// </summary>
		private void initialLabelBack()
		{
			labelBackBit = new Bitmap(clear.Width,clear.Height);
			labelTempBackBit = new Bitmap(clear.Width, clear.Height);
			Graphics g = Graphics.FromImage(labelTempBackBit);
			g.SmoothingMode = SmoothingMode.HighQuality;
			// Factors {0,1} at positions {0,1} give a plain linear blend from the start colour to
			// the end colour.
			float[] factor = new float[]{0,1};
			float[] Position = new float[]{0,1};
			System.Drawing.Drawing2D.Blend Blend=new Blend();
			Blend.Factors=factor;//应用颜色分布
			Blend.Positions=Position;//添加颜色渐变百分比
			PointF StartPoint = new Point(0,0);//创建位置Point类对象，标记渐变起始点
			PointF EndPoint  = new Point(160,0);//创建位置Point类对象，标记渐变结束点
			//创建渐变色画刷
			LinearGradientBrush linearBrush = new LinearGradientBrush(StartPoint,EndPoint,Color.FromArgb(255,180,200,255),Color.FromArgb(255,212,237,251));//颜色开始、结束值
			linearBrush.Blend=Blend;//应用渐变分布
			g.FillPath(linearBrush,getGraphicsPath(0,0,clear.Width,clear.Height));//填充圆角区域
		}


		/// <summary>
		/// Redraws the whole bar from totalRapacity and freeRapacity: a full-width blue rounded
		/// fill, a green fill for the used part, the size text and an outline. timer2 calls it
		/// again after a clean.
		/// </summary>
		private void initialBack()
		{

			// The width is 299 rather than 300 so the outline's right edge at x=299 stays inside
			// the 300-pixel bitmap.
			int width=299;
			Graphics g = Graphics.FromImage(backBit);
			g.SmoothingMode = SmoothingMode.HighQuality;
			float[] factor1 = new float[]{0.8f,0.2f,0.4f,0.8f,0.9f,1f};
			float[] Position1 = new float[]{0f,0.2f,0.5f,0.6f,0.8f,1f};
			System.Drawing.Drawing2D.Blend Blend1=new Blend();
			Blend1.Factors=factor1;//应用颜色分布
			Blend1.Positions=Position1;//添加颜色渐变百分比
			PointF StartPoint1 = new Point(0,0);//创建位置Point类对象，标记渐变起始点
			PointF EndPoint1 = new Point(0,44);//创建位置Point类对象，标记渐变结束点
			//创建渐变色画刷
			LinearGradientBrush linearBrush1 = new LinearGradientBrush(StartPoint1,EndPoint1,Color.FromArgb(255,242,247,251),Color.FromArgb(255,180,200,255));//颜色开始、结束值
			linearBrush1.Blend=Blend1;//应用渐变分布
			g.FillPath(linearBrush1,getGraphicsPath((int)StartPoint1.X,(int)StartPoint1.Y,width,(int)EndPoint1.Y-(int)StartPoint1.Y));//填充圆角区域

			float[] factor = new float[]{0.8f,0.2f,0.4f,0.8f,0.9f,1f};
			float[] Position = new float[]{0f,0.2f,0.5f,0.6f,0.8f,1f};
			System.Drawing.Drawing2D.Blend Blend=new Blend();
			Blend.Factors=factor;//应用颜色分布
			Blend.Positions=Position;//添加颜色渐变百分比
			PointF StartPoint = new Point(0,0);//创建位置Point类对象，标记渐变起始点
			PointF EndPoint = new Point(0,44);//创建位置Point类对象，标记渐变结束点
											  //创建渐变色画刷
			LinearGradientBrush linearBrush = new LinearGradientBrush(StartPoint,EndPoint,Color.FromArgb(255,242,247,251),Color.FromArgb(255,168,243,215));//颜色开始、结束值
			linearBrush.Blend=Blend;//应用渐变分布


			// The used fill width is 300*used/total. For example, with total 1024 and free 256 it
			// is 300*768/1024 = 225 px. When total is 0 the width is 0, which also avoids dividing
			// by zero.
			g.FillPath(linearBrush,getGraphicsPath((int)StartPoint.X,(int)StartPoint.Y,(int)(totalRapacity>0 ? 300*(totalRapacity-freeRapacity)/totalRapacity : 0),(int)EndPoint.Y-(int)StartPoint.Y));//填充圆角区域

			string text = DataCenter.GetValueByKey("cardmemory",3)+totalRapacity+"MB："+DataCenter.GetValueByKey("overcard",3)+freeRapacity+"MB";

			// Estimates the text width as 11 px per two bytes and centres it. For example, 40
			// bytes gives 440/2 = 220, so pos = (299-220)/2 = 39.
			int pos=(int)(width-(11*System.Text.Encoding.Default.GetByteCount(text))/2)/2;

			// The y value (44-17)/2 = 13 centres an approximately 17-pixel text line vertically in
			// the bar.
			g.DrawString(text,new Font("Tahoma",11,FontStyle.Regular,GraphicsUnit.Pixel),new Pen(Color.FromArgb(255,0,0,0)).Brush,new PointF(StartPoint.X+pos,(int)StartPoint.Y+((int)EndPoint.Y-(int)StartPoint.Y-17)/2));

			// The outline is drawn last so it sits on top of both fills.
			g.DrawPath(new Pen(Color.FromArgb(255,20,100,180)),getGraphicsPath((int)StartPoint1.X,(int)StartPoint1.Y,width,(int)EndPoint1.Y-(int)StartPoint1.Y));


			panel1.BackgroundImage = backBit;
			panel1.BackgroundImageLayout = ImageLayout.Stretch;
			panel1.Invalidate();
		}

		//画圆角图
		private GraphicsPath getGraphicsPath(int l,int t,int w,int h)
		{
			// Builds a clockwise rounded rectangle from (l,t) with size w by h, starting at the
			// top-left corner. The 12-pixel arc boxes give corners of radius 6, and the straight
			// edges join the arc ends at arc/2.
			GraphicsPath gp = new GraphicsPath();
			int arc=12;
			gp.AddArc(l,t, arc, arc, 180, 90);
			gp.AddLine(l+arc / 2, t,(w+l)- arc / 2,t);
			gp.AddArc( (w+l) - arc,t, arc, arc, 270, 90);
			gp.AddLine(w+l,t + arc / 2, w+l, (h+t)- arc / 2);
			gp.AddArc((w+l)- arc, (h+t)- arc, arc, arc, 0, 90);
			gp.AddLine((w+l)- arc / 2, (h+t), l + arc / 2, (h+t));
			gp.AddArc(l, (h+t)- arc, arc, arc, 90, 90);
			gp.AddLine(l,(h+t)- arc / 2,l,t + arc / 2);
			return gp;
		}
		/// <summary>
		/// Returns the first response line with at least four space-separated fields whose fourth
		/// field occurs inside the original space string. It returns null for null or empty input
		/// or when no line matches.
		/// </summary>
		private string GetMeroy(string [] svals)
		{
			if(svals==null || svals.Length<1)
				return null;


			foreach(string svalue in svals)
			{
				string [] mes=svalue.Split(' ');

				if(mes!=null && mes.Length>=4 && !string.IsNullOrEmpty(space) && space.Contains(mes[3]))
				{
					return svalue;

				}
			}
			return null;

		}
		//命令参数加引号
		private static string QuoteArg(string value)
		{
			// Wraps the value in single quotes and turns each embedded quote into '\'' (close,
			// escaped quote, reopen). For example, ab'c becomes 'ab'\''c'. The callers append the
			// trailing /… part outside the quotes, so the shell still expands its wildcard.
			return "'"+value.Replace("'","'\\''")+"'";
		}
		//清理预留节目
		private void obligateSpaceClean()
		{
			try
			{
				byte [] bytes=new byte[1000];
				int recvBytesLen=1000;
				// The delete runs only if cleanDirectory contains one of these four roots;
				// otherwise two message boxes appear and the method returns without sending
				// anything.
				if(!cleanDirectory.Contains("/aldato/media") && !cleanDirectory.Contains("/mnt/sd") && !cleanDirectory.Contains("/nand/media") && !cleanDirectory.Contains("/mnt/usb"))
				{
					MessageBox.Show("程序有问题请与开发人员联系");
					MessageBox.Show("cleanDirectory:"+cleanDirectory);
					return;
				}
				netClient.netagentcmdconf(connectDC,1026,"rm -rf "+QuoteArg(cleanDirectory)+"/obligate/*");
				netClient.netagentcmdconf(connectDC,1026,"sync");
				// The flag is set right after the commands are sent, before the result is known,
				// so this button stays disabled even if the later query fails.
				obligateHaveCleaned=true;
				// Pauses 2.5 s on the worker thread between the delete and sync commands and the
				// space query.
				Thread.Sleep(2500);

				// A result of 0 or less from the 516 query asks the user via DataCenter.ShowDig.
				// Only on OK are the two mksdfs commands and the simple command 19 sent. Decoding
				// then continues with whatever recvBytesLen holds.
				if(netClient.netagentcommand(connectDC,516,null,0,bytes,out recvBytesLen)<=0)
				{
					if(DataCenter.ShowDig(null,DataCenter.GetValueByKey("checkspaceerrorformat",3),2,4,this)==DialogResult.OK)
					{
						netClient.netagentcmdconf(connectDC,1026,"/nand/bin/mksdfs /dev/mmcblk0p1");
						netClient.netagentcmdconf(connectDC,1026,"/nand/bin/mksdfs /dev/mmcblk0");
						netClient.netagentcmdsimp(connectDC,19);
					}
				}

				String smeg=System.Text.Encoding.Default.GetString(bytes,0,recvBytesLen);

				// Lines are split on the exact two-character sequence "\n\r", and empty pieces are
				// dropped.
				string[] svals=smeg.Split(new string [] {"\n\r"}, StringSplitOptions.RemoveEmptyEntries);

				string sneed=GetMeroy(svals);

				if(!string.IsNullOrEmpty(sneed))
				{
					string [] spaceArrary=sneed.Split(' ');
					if(spaceArrary!=null && spaceArrary.Length>=4)
					{
						long blocksize;
						long.TryParse(spaceArrary[0],out blocksize);

						long fsize;
						long.TryParse(spaceArrary[1],out fsize);
						totalRapacityAfterClean=(blocksize*fsize)/1048576;

						long ffree;
						long.TryParse(spaceArrary[2],out ffree);
						freeRapacityAfterClean=(blocksize*ffree)/1048576;
						// cleanOver is raised only when a matching line with four fields was
						// found. Otherwise the label keeps its busy text and no freed amount is
						// reported.
						cleanOver=true;
						cleaning=false;
					}
				}
			}catch
			{
				cleaning=false;
			}
			cleaning=false;
		}
		//清理正常节目
		private void normalSpaceClean()
		{
			try{

				byte [] bytes=new byte[1000];
				int recvBytesLen=1000;
				if(!cleanDirectory.Contains("/aldato/media") && !cleanDirectory.Contains("/mnt/sd") && !cleanDirectory.Contains("/nand/media") && !cleanDirectory.Contains("/mnt/usb"))
				{
					MessageBox.Show("程序有问题请与开发人员联系");
					MessageBox.Show("cleanDirectory:"+cleanDirectory);
					return;
				}
				// Normal cleaning empties two subfolders, media and atonce, before a single sync.
				netClient.netagentcmdconf(connectDC,1026,"rm -rf "+QuoteArg(cleanDirectory)+"/media/*");
				netClient.netagentcmdconf(connectDC,1026,"rm -rf "+QuoteArg(cleanDirectory)+"/atonce/*");
				netClient.netagentcmdconf(connectDC,1026,"sync");
				normalHaveCleaned=true;
				Thread.Sleep(2500);

				if(netClient.netagentcommand(connectDC,516,null,0,bytes,out recvBytesLen)<=0)
				{
					if(DataCenter.ShowDig(null,DataCenter.GetValueByKey("checkspaceerrorformat",3),2,4,this)==DialogResult.OK)
					{
						netClient.netagentcmdconf(connectDC,1026,"/nand/bin/mksdfs /dev/mmcblk0p1");
						netClient.netagentcmdconf(connectDC,1026,"/nand/bin/mksdfs /dev/mmcblk0");
						netClient.netagentcmdsimp(connectDC,19);
					}
				}
				String smeg=System.Text.Encoding.Default.GetString(bytes,0,recvBytesLen);

				string[] svals=smeg.Split(new string [] {"\n\r"}, StringSplitOptions.RemoveEmptyEntries);

				string sneed=GetMeroy(svals);

				if(!string.IsNullOrEmpty(sneed))
				{
					string [] spaceArrary=sneed.Split(' ');
					if(spaceArrary!=null && spaceArrary.Length>=4)
					{
						long blocksize;
						long.TryParse(spaceArrary[0],out blocksize);

						long fsize;
						long.TryParse(spaceArrary[1],out fsize);
						totalRapacityAfterClean=(blocksize*fsize)/1048576;

						long ffree;
						long.TryParse(spaceArrary[2],out ffree);
						freeRapacityAfterClean=(blocksize*ffree)/1048576;
						cleanOver=true;
						cleaning=false;
					}
				}
			}catch
			{
				cleaning=false;
			}
			cleaning=false;
		}
		//清理定时节目
		private void timingSpaceClean()
		{
			try
			{
				byte [] bytes=new byte[1000];
				int recvBytesLen=1000;
				if(!cleanDirectory.Contains("/aldato/media") && !cleanDirectory.Contains("/mnt/sd") && !cleanDirectory.Contains("/nand/media") && !cleanDirectory.Contains("/mnt/usb"))
				{
					MessageBox.Show("程序有问题请与开发人员联系");
					MessageBox.Show("cleanDirectory:"+cleanDirectory);
					return;
				}
				// Timed cleaning empties only the dynamic subfolder. The rest follows the same
				// query and parse steps as the other workers.
				netClient.netagentcmdconf(connectDC,1026,"rm -rf "+QuoteArg(cleanDirectory)+"/dynamic/*");
				netClient.netagentcmdconf(connectDC,1026,"sync");
				timingHaveCleaned=true;
				Thread.Sleep(2500);

				if(netClient.netagentcommand(connectDC,516,null,0,bytes,out recvBytesLen)<=0)
				{
					if(DataCenter.ShowDig(null,DataCenter.GetValueByKey("checkspaceerrorformat",3),2,4,this )==DialogResult.OK)
					{
						netClient.netagentcmdconf(connectDC,1026,"/nand/bin/mksdfs /dev/mmcblk0p1");
						netClient.netagentcmdconf(connectDC,1026,"/nand/bin/mksdfs /dev/mmcblk0");
						netClient.netagentcmdsimp(connectDC,19);
					}
				}

				String smeg=System.Text.Encoding.Default.GetString(bytes,0,recvBytesLen);

				string[] svals=smeg.Split(new string [] {"\n\r"}, StringSplitOptions.RemoveEmptyEntries);
				string sneed=GetMeroy(svals);
				if(!string.IsNullOrEmpty(sneed))
				{
					string [] spaceArrary=sneed.Split(' ');
					if(spaceArrary!=null && spaceArrary.Length>=4)
					{
						long blocksize;
						long.TryParse(spaceArrary[0],out blocksize);

						long fsize;
						long.TryParse(spaceArrary[1],out fsize);
						totalRapacityAfterClean=(blocksize*fsize)/1048576;

						long ffree;
						long.TryParse(spaceArrary[2],out ffree);
						freeRapacityAfterClean=(blocksize*ffree)/1048576;
						cleanOver=true;
						cleaning=false;
					}
				}
			}catch
			{
				cleaning=false;
			}
			cleaning=false;
		}
		//清理所有节目
		private void allSpaceClean()
		{
			try
			{
				byte [] bytes=new byte[1000];
				int recvBytesLen=1000;
				if(!cleanDirectory.Contains("/aldato/media") && !cleanDirectory.Contains("/mnt/sd") && !cleanDirectory.Contains("/nand/media") && !cleanDirectory.Contains("/mnt/usb"))
				{
					MessageBox.Show("程序有问题请与开发人员联系");
					MessageBox.Show("cleanDirectory:"+cleanDirectory);
					return;
				}
				// Deletes everything directly under the directory, which is why allHaveCleaned
				// also blocks the three category buttons.
				netClient.netagentcmdconf(connectDC,1026,"rm -rf "+QuoteArg(cleanDirectory)+"/*");
				netClient.netagentcmdconf(connectDC,1026,"sync");
				allHaveCleaned=true;
				Thread.Sleep(2500);

				if(netClient.netagentcommand(connectDC,516,null,0,bytes,out recvBytesLen)<=0)
				{
					if(DataCenter.ShowDig(null,DataCenter.GetValueByKey("checkspaceerrorformat",3),2,4,this)==DialogResult.OK)
					{
						netClient.netagentcmdconf(connectDC,1026,"/nand/bin/mksdfs /dev/mmcblk0p1");
						netClient.netagentcmdconf(connectDC,1026,"/nand/bin/mksdfs /dev/mmcblk0");
						netClient.netagentcmdsimp(connectDC,19);
					}
				}

				String smeg=System.Text.Encoding.Default.GetString(bytes,0,recvBytesLen);

				string[] svals=smeg.Split(new string [] {"\n\r"}, StringSplitOptions.RemoveEmptyEntries);

				string sneed=GetMeroy(svals);

				if(!string.IsNullOrEmpty(sneed))
				{
					string [] spaceArrary=sneed.Split(' ');
					if(spaceArrary!=null && spaceArrary.Length>=4)
					{
						long blocksize;
						long.TryParse(spaceArrary[0],out blocksize);

						long fsize;
						long.TryParse(spaceArrary[1],out fsize);
						totalRapacityAfterClean=(blocksize*fsize)/1048576;

						long ffree;
						long.TryParse(spaceArrary[2],out ffree);
						freeRapacityAfterClean=(blocksize*ffree)/1048576;
						cleanOver=true;
						cleaning=false;
					}
				}
			}catch
			{
				cleaning=false;
			}
			cleaning=false;
		}


		//清理预留节目
		private void obligateClean_Click(object sender, EventArgs e)
		{
			if(!cleaning && !allHaveCleaned && !obligateHaveCleaned)
			{
				// The faster speed makes the label's colour flow visibly quicker while the worker
				// runs; timer1_Tick sets it back to 1 when it sees cleanOver.
				speed=10;
				clear.Text=DataCenter.GetValueByKey("crazyClean",3)+"...";
				cleaning=true;
				// The worker runs on its own thread so the 2.5 s pause and the network calls do
				// not block timer1's animation.
				Thread thread=new Thread(obligateSpaceClean);
				thread.Start();
			}

		}
		//清理正常节目
		private void normalClean_Click(object sender, EventArgs e)
		{
			if(!cleaning && !allHaveCleaned && !normalHaveCleaned)
			{
				speed=10;
				clear.Text=DataCenter.GetValueByKey("crazyClean",3)+"...";
				cleaning=true;
				Thread thread=new Thread(normalSpaceClean);
				thread.Start();
			}
		}
		//清理定时节目
		private void timingClean_Click(object sender, EventArgs e)
		{
			if(!cleaning && !allHaveCleaned && !timingHaveCleaned)
			{
				speed=10;
				clear.Text=DataCenter.GetValueByKey("crazyClean",3)+"...";
				cleaning=true;
				Thread thread=new Thread(timingSpaceClean);
				thread.Start();
			}
		}
		//清理所有节目
		private void ccFilletButton1_Click(object sender, EventArgs e)
		{
			// Handler for the allClean button. It checks only cleaning and allHaveCleaned, so it
			// can still run after a category clean.
			if(!cleaning && !allHaveCleaned)
			{
				speed=10;
				clear.Text=DataCenter.GetValueByKey("crazyClean",3)+"...";
				cleaning=true;
				Thread thread=new Thread(allSpaceClean);
				thread.Start();
			}
		}

		//文字颜色流动
		private void timer1_Tick(object sender, EventArgs e)
		{
			// At speed 1 the offset takes 300 ticks to go from -160 to 140, and at speed 10 it
			// takes 30 ticks, before it resets.
			if(colorIndex>=140)
				colorIndex=-160;
			else
				colorIndex+=speed;

			// The check for !timer2.Enabled keeps a bar redraw from being scheduled while one is
			// still pending.
			if(cleanOver && !timer2.Enabled)
			{
				timer2.Enabled=true;
				cleanOver=false;
				speed=1;
				// Freed MB is the new free size minus the old one. For example, 256 before and 700
				// after shows 444M. freeRapacity is then updated so that timer2's redraw uses the
				// new value.
				clear.Text=DataCenter.GetValueByKey("cleanOut",3)+(freeRapacityAfterClean-freeRapacity) +"M "+DataCenter.GetValueByKey("space",3);
				freeRapacity=freeRapacityAfterClean;
			}
			Graphics g = Graphics.FromImage(labelBackBit);
			g.SmoothingMode = SmoothingMode.HighQuality;
			// Clearing first fills the area the shifted strip does not cover with a flat colour.
			g.Clear(Color.FromArgb(255,180,200,250));
			g.DrawImage(labelTempBackBit, colorIndex, 0);
			g.Dispose();
			
			clear.Image=labelBackBit;
			clear.Invalidate();
		}

		private void timer2_Tick(object sender, EventArgs e)
		{
			// Disabling timer2 at once makes it fire only a single time per clean.
			timer2.Enabled=false;
			initialBack();
		}

		#region

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// timer1 starts enabled at 10 ms, so the animation runs from construction onward.
		/// exitClean has DialogResult OK, so it closes the form when the form is shown modally.
		/// allClean is wired to ccFilletButton1_Click.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.lblTip = new System.Windows.Forms.Label();
            this.lblSpace = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.clear = new System.Windows.Forms.Label();
            this.exitClean = new elvelia.CControl.ccFilletButton();
            this.allClean = new elvelia.CControl.ccFilletButton();
            this.timingClean = new elvelia.CControl.ccFilletButton();
            this.normalClean = new elvelia.CControl.ccFilletButton();
            this.obligateClean = new elvelia.CControl.ccFilletButton();
            this.SuspendLayout();
            // 
            // lblTip
            // 
            this.lblTip.AutoSize = true;
            this.lblTip.Location = new System.Drawing.Point(12, 9);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(316, 13);
            this.lblTip.TabIndex = 0;
            this.lblTip.Text = "Note: The material of the storage space is larger than the actual";
            // 
            // lblSpace
            // 
            this.lblSpace.AutoSize = true;
            this.lblSpace.Location = new System.Drawing.Point(12, 9);
            this.lblSpace.Name = "lblSpace";
            this.lblSpace.Size = new System.Drawing.Size(0, 13);
            this.lblSpace.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(15, 21);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(300, 45);
            this.panel1.TabIndex = 10;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // clear
            // 
            this.clear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.clear.BackColor = System.Drawing.Color.Transparent;
            this.clear.Location = new System.Drawing.Point(155, 155);
            this.clear.Name = "clear";
            this.clear.Size = new System.Drawing.Size(160, 30);
            this.clear.TabIndex = 15;
            this.clear.Text = "疯狂清理中...";
            this.clear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // exitClean
            // 
            this.exitClean.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exitClean.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.exitClean.Font = new System.Drawing.Font("Tahoma", 8F);
            this.exitClean.Location = new System.Drawing.Point(207, 118);
            this.exitClean.Name = "exitClean";
            this.exitClean.Size = new System.Drawing.Size(108, 27);
            this.exitClean.TabIndex = 17;
            this.exitClean.Text = "退出空间清理";
            this.exitClean.UseVisualStyleBackColor = true;
            // 
            // allClean
            // 
            this.allClean.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.allClean.Font = new System.Drawing.Font("Tahoma", 8F);
            this.allClean.Location = new System.Drawing.Point(207, 84);
            this.allClean.Name = "allClean";
            this.allClean.Size = new System.Drawing.Size(108, 27);
            this.allClean.TabIndex = 16;
            this.allClean.Text = "清理所有节目";
            this.allClean.UseVisualStyleBackColor = true;
            this.allClean.Click += new System.EventHandler(this.ccFilletButton1_Click);
            // 
            // timingClean
            // 
            this.timingClean.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.timingClean.Font = new System.Drawing.Font("Tahoma", 8F);
            this.timingClean.Location = new System.Drawing.Point(15, 152);
            this.timingClean.Name = "timingClean";
            this.timingClean.Size = new System.Drawing.Size(108, 27);
            this.timingClean.TabIndex = 14;
            this.timingClean.Text = "清理定时节目";
            this.timingClean.UseVisualStyleBackColor = true;
            this.timingClean.Click += new System.EventHandler(this.timingClean_Click);
            // 
            // normalClean
            // 
            this.normalClean.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.normalClean.Font = new System.Drawing.Font("Tahoma", 8F);
            this.normalClean.Location = new System.Drawing.Point(15, 118);
            this.normalClean.Name = "normalClean";
            this.normalClean.Size = new System.Drawing.Size(108, 27);
            this.normalClean.TabIndex = 13;
            this.normalClean.Text = "清理正常节目";
            this.normalClean.UseVisualStyleBackColor = true;
            this.normalClean.Click += new System.EventHandler(this.normalClean_Click);
            // 
            // obligateClean
            // 
            this.obligateClean.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.obligateClean.Font = new System.Drawing.Font("Tahoma", 8F);
            this.obligateClean.Location = new System.Drawing.Point(15, 84);
            this.obligateClean.Name = "obligateClean";
            this.obligateClean.Size = new System.Drawing.Size(108, 27);
            this.obligateClean.TabIndex = 12;
            this.obligateClean.Text = "清理预留节目";
            this.obligateClean.UseVisualStyleBackColor = true;
            this.obligateClean.Click += new System.EventHandler(this.obligateClean_Click);
            // 
            // RemainSpaceDeal
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(327, 199);
            this.Controls.Add(this.exitClean);
            this.Controls.Add(this.allClean);
            this.Controls.Add(this.clear);
            this.Controls.Add(this.timingClean);
            this.Controls.Add(this.normalClean);
            this.Controls.Add(this.obligateClean);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblSpace);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemainSpaceDeal";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "space";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
