/*
 * List view parts for owner drawing: a sub-item that paints a row of images, and a column header
 * that carries true and false images plus an editable flag. DoDraw receives the x position where
 * drawing should start and returns the x where the next drawing may begin.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FSLib.Windows.Controls {
    public class EXMultipleImagesListViewSubItem : EXListViewSubItemAB{

        public EXMultipleImagesListViewSubItem(){
            
        }

        public EXMultipleImagesListViewSubItem(string text) {
            Text = text;
        }


        public EXMultipleImagesListViewSubItem(List<Image> images) {
            // Keeps a reference to the caller's list rather than a copy, so later changes to that
            // list appear on the next redraw.
            MyImages = images;
        }
        public EXMultipleImagesListViewSubItem(List<Image> images, string value) {
            MyImages = images;
            MyValue = value;
        }
        public EXMultipleImagesListViewSubItem(string text,List<Image> images, string value) {
            Text = text;
            MyImages = images;
            MyValue = value;
        }
        public List<Image> MyImages { get; set; }

        public override int DoDraw(DrawListViewSubItemEventArgs e, int x, EXColumnHeader ch) {
            

            // With a null or empty list nothing is drawn and x comes back unchanged.
            if (MyImages != null && MyImages.Count>0) {
                for (int i = 0; i < MyImages.Count; i++) {
                    var img = MyImages[i];
                    // Centres each image vertically in the row, drawn at its natural size. For
                    // example, with Bounds.Y 40, height 20 and a 16-pixel image, y is 40 + 10 - 8
                    // = 42.
                    e.Graphics.DrawImage(img, x, e.Bounds.Y + e.Bounds.Height / 2 - img.Height / 2, img.Width, img.Height);
                    // A two-pixel gap follows each image, so two 16-pixel images move x by 36.
                    x += img.Width + 2;
                }

                
            }
            return x;

        }
    }

    public class EXBoolColumnHeader : EXColumnHeader {
        public EXBoolColumnHeader() {
            init();
        }

        public EXBoolColumnHeader(string text) {
            init();
            this.Text = text;
        }

        public EXBoolColumnHeader(string text, int width) {
            init();
            this.Text = text;
            this.Width = width;
        }

        public EXBoolColumnHeader(string text,Image trueimage,Image falseimage) {
            init();
            this.Text = text;
            TrueImage = trueimage;
            FalseImage = falseimage;
        }

        public EXBoolColumnHeader(string text, Image trueimage, Image falseimage,int width) {
            init();
            this.Text = text;
            TrueImage = trueimage;
            FalseImage = falseimage;
            this.Width = width;
        }

        void init() {
            // Every constructor runs this first, so Editable starts false before the text, images
            // or width are set.
            Editable = false;
        }

        public Image TrueImage { get; set; }
        public Image FalseImage { get; set; }

        /// <summary>
        /// 是否允许修改否?
        /// </summary>
        public bool Editable { get; set; }
    }

}
