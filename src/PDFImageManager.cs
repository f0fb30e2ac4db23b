/*
 * Collects the image XObjects that an ElementReader returns for each page of a PDF document into
 * PDFImageInfo records. GetAllImagesInfo drives one reader across the pages, opening and closing
 * it around each page, and ImageExtract drains that page's elements into the list.
 */
using System;
using pdftron.PDF;
using System.Collections;
namespace PDFEditor
{
	public class PDFImageInfo
	{
		public Image Image;
		public int PageNumber;
		public Rect ImageRect;
		/// <summary>
		/// Position of the image in the reader's element sequence on its page, counting elements of
		/// every type from 0.
		/// </summary>
		public int ImageElementNumber;
		public PDFImageInfo()
		{			
		}
	}

	public class PDFImageManager
	{
		public static PDFImageManager Me = new PDFImageManager();
		private PDFImageManager()
		{
		}
		#region "Image Extraction"
		public ArrayList GetAllImagesInfo(PDFDoc doc)
		{
			ArrayList images = new ArrayList();			
			ElementReader reader = new ElementReader();
			for (PageIterator itr = doc.GetPageIterator(); itr.HasNext(); itr.Next()) 
			{
				Page page = itr.Current();
				reader.Begin(page);				
				ArrayList temp = ImageExtract(reader,page.GetIndex());
				images.AddRange(temp);
				reader.End();
			}
			reader.Dispose();
			return images;
		}

		private ArrayList ImageExtract(ElementReader reader,int pageNumber)
		{			
			ArrayList imageInfoList = new ArrayList();
			Element element;
			int count = 0;
			while ((element = reader.Next()) != null) 
			{
				switch (element.GetType()) 
				{
					case Element.Type.e_image:
					case Element.Type.e_inline_image:
						// Inline images reach this case but produce no entry; only XObject images
						// are recorded.
						if(element.GetType() == Element.Type.e_image)
						{
							Image img = new Image(element.GetXObject());
							System.Drawing.Bitmap bmap = element.GetBitmap();
							Rect rect = new Rect();
							element.GetBBox(rect);
							PDFImageInfo info = new PDFImageInfo();						
							info.Image = img;
							info.ImageElementNumber = count;
							info.ImageRect = rect;
							info.PageNumber = pageNumber;
							imageInfoList.Add(info);
						}
						break;
				}
				count++;
			}
			return imageInfoList;
		}	
		#endregion
	}
}
