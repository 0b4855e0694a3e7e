/*
 * Loads images and icons from disk without keeping the file open, recolors bitmaps pixel by pixel,
 * and turns an image file into a BMP copy. Recoloring goes through BmapOperate, which PngToBmp
 * calls in its transparent-to-white mode, while ReverseBMP instead inverts raw bytes through a
 * locked buffer. CopyImg reads the source into memory, picks a target size, and then takes one of
 * two paths. PNG sources are scaled, have their transparent pixels filled white through PngToBmp,
 * and are saved. Every other source is drawn tile by tile onto a canvas the size of
 * DataCenter.uiEditPlay. Both paths write a .bmp file and report a format code through the out
 * parameter.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Resources;

namespace elvelia.FunctionClass
{
    class ImgClass
    {
        /// <summary>
        /// Inverts every byte of the bitmap in place, so each channel becomes 255 minus its value,
        /// for example 10 becomes 245. The bits are locked as 24bpp RGB, and the pointer access
        /// needs unsafe code to be enabled for the project.
        /// </summary>
        public static unsafe bool ReverseBMP(Bitmap bmObj)
        {
            if (bmObj == null)
            {
                return false;
            }

            BitmapData bmd = bmObj.LockBits(new Rectangle(Point.Empty, bmObj.Size), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            if (bmd == null)
            {
                return false;
            }

            byte* p_img = (byte*)bmd.Scan0;
            // The loop covers Stride * Height bytes, so the padding at the end of each row is
            // inverted too. For example, a row 3 pixels wide has 9 data bytes and a stride of 12,
            // which leaves 3 padding bytes.
            for (int i = 0; i < bmd.Stride * bmd.Height; i++)
            {
                p_img[i] = (byte)(255 - p_img[i]);
            }
            bmObj.UnlockBits(bmd);

            return true;
        }

        /// <summary>
        /// The cast throws when the image is not a Bitmap, and that case is reported as false. A
        /// null image casts to null, and BmapOperate then returns false. Mode 0 replaces only fully
        /// transparent pixels, which become opaque white.
        /// </summary>
        public static bool PngToBmp(Image map)
        {
            Bitmap bmap = null;
            try
            {
                bmap = (Bitmap)map;
            }
            catch
            {
                return false;
            }

            return BmapOperate(bmap, 0);
        }

        /// <summary>
        /// Rewrites the bitmap pixel by pixel with GetPixel and SetPixel according to imode, which
        /// runs from 0 to 3. A continue inside the switch skips SetPixel, so that pixel keeps its
        /// original color. Only a is reset for each pixel, while r, g and b carry over from the
        /// previous one. Any mode that reaches SetPixel must therefore set them itself; an imode
        /// outside 0 to 3 sets none of them.
        /// </summary>
        public static bool BmapOperate(Bitmap map,int imode)
        {
            if (map == null)
            {
                return false;
            }

            Color c;
            int a = 0;
            int r = 0;
            int g = 0;
            int b = 0;
            for (int h = 0; h < map.Height; h++)
            {
                for (int w = 0; w < map.Width; w++)
                {
                    c = map.GetPixel(w, h);
                    a = c.A;
                    switch (imode)
                    {
                        //$  transparent to white
                        case 0:
                            if (c.A == 0)
                            {
                                a = 255;
                                r = 255;
                                g = 255;
                                b = 255;
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        //$  gray view
                        case 1:
                            r = c.R;
                            g = c.G;
                            b = c.B;
                            if (c.A == 0)
                            {
                                a = 255;
                                r = 255;
                                g = 255;
                                b = 255;
                            }
                            else
                            {
                                // Pure black and pure white stay untouched. Every other visible
                                // color becomes gray and keeps its alpha.
                                if ((c.R == 0 && c.G == 0 && c.B == 0)
                                    || (c.R == 255 && c.G == 255 && c.B == 255))
                                {
                                    continue;
                                }
                                // Each weighted term is truncated before the terms are summed. For
                                // (200, 100, 50) this gives 59 + 58 + 5 = 122.
                                int gray = (int)(0.299 * r) + (int)(0.587 * g) + (int)(0.114 * b);
                                b = gray;
                                g = gray;
                                r = gray;
                            }
                            break;
                        //$ black and white
                        case 2:
                            // Transparent pixels become opaque black, black and white swap, and
                            // any other color is skipped. Visible pixels keep their alpha.
                            if (c.A == 0)
                            {
                                a = 255;
                                r = 0;
                                g = 0;
                                b = 0;
                            }
                            else
                            {
                                if (c.R == 0 && c.G == 0 && c.B == 0)
                                {
                                    r = 255;
                                    g = 255;
                                    b = 255;
                                }
                                else if (c.R == 255 && c.G == 255 && c.B == 255)
                                {
                                    r = 0;
                                    g = 0;
                                    b = 0;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            break;
                        //$ negative
                        case 3:
                            // Transparent pixels become opaque black. Visible pixels have each
                            // channel inverted and keep their alpha, so (10, 200, 255) becomes
                            // (245, 55, 0).
                            if (c.A == 0)
                            {
                                a = 255;
                                r = 0;
                                g = 0;
                                b = 0;
                            }
                            else
                            {
                                r = 255 - c.R;
                                g = 255 - c.G;
                                b = 255 - c.B;
                            }
                            break;
                    }
                    c = Color.FromArgb(a, r, g, b);
                    // SetPixel throws for bitmaps with an indexed pixel format. The method then
                    // returns false, and the pixels before this one stay changed.
                    try
                    {
                        map.SetPixel(w, h, c);
                    }
                    catch
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the whole file into memory so the returned Image does not lock the file. The
        /// MemoryStream is left open because GDI+ needs the stream for as long as the image lives.
        /// Returns null when the file is missing or cannot be decoded.
        /// </summary>
        public static Image GetImg(string sfile)
        {
            if (!File.Exists(sfile))
            {
                return null;
            }

            Image img = null;
            try
            {
                img = Image.FromStream(new MemoryStream(File.ReadAllBytes(sfile)));
            }
            catch 
            {
            }

            return img;
        }

        /// <summary>
        /// Returns null when the file is missing or when the Icon constructor throws, for example
        /// on a file that is not an icon.
        /// </summary>
        public static Icon GetIco(string sfile)
        {
            if (!File.Exists(sfile))
            {
                return null;
            }

            Icon ico = null;
            try
            {
                ico = new Icon(sfile);
            }
            catch
            {
            }

            return ico;
        }

        /// <summary>
        /// Copies an image to snewfile as a BMP and replaces the extension of snewfile with .bmp,
        /// so the caller sees the final name. iw and ih give the target size, and 0 means the
        /// source's own dimension. code receives a format code chosen by extension. It starts as
        /// the JPEG code, so early failures return that value.
        /// </summary>
        public static bool CopyImg(string soldfile, ref string snewfile, int iw, int ih, out string code)
        {
            code = "0x0047504A";
            if (!Path.IsPathRooted(soldfile))
            {
                soldfile = StringOperate.GetAbsolutePath(soldfile);
            } 
            if (!File.Exists(soldfile))
            {
                return false;
            }

            string ext = Path.GetExtension(soldfile);
            string s = Path.GetFileName(soldfile);
            ImageFormat format = ImageFormat.Jpeg;
            // The match is case sensitive and covers only the listed spellings, so ".Jpg" or
            // ".tif" falls to the default and is treated as BMP. PNG gets the same code as BMP.
            switch(ext)
            {
                case ".jpg":
                case ".JPG":
                case ".JPEG":
                case ".jpeg":
                    format = ImageFormat.Jpeg;
                    code = "0x0047504A";
                    break;
                case ".bmp":
                case ".Bmp":
                case ".BMP":
                    format = ImageFormat.Bmp;
                    code = "0x00504D42";
                    break;
                case ".png":
                case ".PNG":
                case ".Png":
                    format = ImageFormat.Png;
                    code = "0x00504D42";
                    break;
                default:
                    format = ImageFormat.Bmp;
                    code = "0x00504D42";
                    break;
            }

            Image fromFile = null;
            try
            {
                // The catch shows an error dialog and pauses the calling thread for one second
                // before it returns false.
                fromFile = Image.FromStream(new MemoryStream(File.ReadAllBytes(soldfile)));
            }
            catch (Exception)
            {
                DataCenter.ShowDig(null, "error", 2, 1, null);
                if (fromFile != null)
                {
                    fromFile.Dispose();
                }
                fromFile = null;

                System.Threading.Thread.Sleep(1000);

                return false;
            }
            if (fromFile == null)
            {
                return false;
            }

            // snewfile must contain a dot. Without one, LastIndexOf returns -1 and Substring
            // throws.
            snewfile = snewfile.Substring(0, snewfile.LastIndexOf('.'));
            snewfile = snewfile + ".bmp";
            int width = iw;
            int height = ih;
            //修改分辨率
            if (width == 0)
            {
                width = fromFile.Width;
            }
            if (height == 0)
            {
                height = fromFile.Height;
            }

            // A source dimension over 1024 overrides iw or ih. The target becomes the screen
            // dimension when that exceeds 1024, and 1024 otherwise. For example, a 3000x800 source
            // with iw = 0 on a 1920-wide screen gets width 1920 and height 800. Only the PNG path
            // uses these sizes.
            if (fromFile.Width > 1024)
            {
                if (DataCenter.iScreenWidth > 1024)
                {
                    width = DataCenter.iScreenWidth;
                }
                else
                {
                    width = 1024;
                }
            }
            if (fromFile.Height > 1024)
            {
                if (DataCenter.iScreenHeight > 1024)
                {
                    height = DataCenter.iScreenHeight;
                }
                else
                {
                    height = 1024;
                }
            }

            string dir = Path.GetDirectoryName(snewfile);
            // The target folder is created before either path saves.
            StringOperate.CreateDir(dir, 0);
            Bitmap bitmap = null;

            #region 对于PNG格式转BMP格式

            // new Bitmap(image, width, height) scales the source to the target size. The
            // transparent pixels then become white before the image is saved as BMP.
            if (format == ImageFormat.Png)
            {
                format = ImageFormat.Bmp;
                code = "0x00504D42";
                bitmap = new Bitmap(fromFile, width, height);
                PngToBmp(bitmap);
                // Through a stream: GDI+ itself opens the path without MONO_IOMAP, which misses the backslash folders.
                using (FileStream fs = File.Create(snewfile)) bitmap.Save(fs, format);
                bitmap.Dispose();
                fromFile.Dispose();
                return true;
            }

            #endregion

            // Non-PNG sources are stretched to fill a 32bpp canvas exactly the size of
            // DataCenter.uiEditPlay, which replaces the sizes from iw, ih and the screen caps. If
            // the canvas cannot be created, the method returns false.
            try
            {
                width = DataCenter.uiEditPlay.Width;
                height = DataCenter.uiEditPlay.Height;
                bitmap = new Bitmap(DataCenter.uiEditPlay.Width, DataCenter.uiEditPlay.Height, PixelFormat.Format32bppArgb);
            }
            catch
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
                bitmap = null;
                return false;
            }
           
            try
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    //设置高质量插值法
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    //设置高质量,低速度呈现平滑程度
                    graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                    int tx;
                    int ty;
                    // The source is drawn in 1000x1000 tiles. Each destination edge comes from the
                    // tile's source edge through the same formula, so neighboring tiles meet
                    // without gaps from integer rounding. For example, a 2500-wide source on a
                    // 1000-wide canvas gives tiles at x 0, 400 and 800, each 400 wide. The last
                    // source tile reaches past the image, and its 500 real columns fill 200
                    // destination columns, which matches the 0.4 scale.
                    for (tx=0;tx<fromFile.Width;tx+=1000)
                    {
                        for (ty = 0; ty < fromFile.Height; ty += 1000)
                        {
                            graphics.DrawImage(fromFile, new Rectangle(tx * width / fromFile.Width, ty * height / fromFile.Height, (tx+1000) * width / fromFile.Width - tx * width / fromFile.Width, (ty + 1000) * height / fromFile.Height - ty * height / fromFile.Height), new Rectangle(tx, ty, 1000, 1000), GraphicsUnit.Pixel);
                        }
                    }              
                }
                // The output is BMP here whatever the source format was, and code is set to match.
                format = ImageFormat.Bmp;
                code = "0x00504D42";
                // Through a stream: GDI+ itself opens the path without MONO_IOMAP, which misses the backslash folders.
                using (FileStream fs = File.Create(snewfile)) bitmap.Save(fs, format);
                bitmap.Dispose();
                fromFile.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

            return true;
        }
    }
}
