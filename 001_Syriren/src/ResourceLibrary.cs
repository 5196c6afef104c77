/*
 * Reads the skin bitmaps by number from the skin file beside the program (MainApp.ResourceFileName,
 * MoTV1DRes.dll). The skin file is a zip archive with one bitmap file per id, named "<id>.bmp".
 * Setting Filename opens the file; Handle stays zero when it cannot be opened, and
 * LoadBitmapResource gives null for an id the file does not hold.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;

namespace Syriren
{
    public class ResourceLibrary : IDisposable
    {
        private FileStream m_Stream;
        private ZipArchive m_Archive;

        public string Filename
        {
            set
            {
                Dispose();
                try
                {
                    m_Stream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
                    m_Archive = new ZipArchive(m_Stream, ZipArchiveMode.Read);
                }
                catch (Exception)
                {
                    Dispose();
                }
            }
        }

        public IntPtr Handle
        {
            get { return (m_Archive == null) ? IntPtr.Zero : m_Stream.SafeFileHandle.DangerousGetHandle(); }
        }

        /// <summary>
        /// The bitmap is copied out of the archive, so it stays valid after the library is closed.
        /// </summary>
        public static Bitmap LoadBitmapResource(ResourceLibrary lib, int id)
        {
            if (lib == null || lib.m_Archive == null)
                return null;
            ZipArchiveEntry entry = lib.m_Archive.GetEntry(id.ToString() + ".bmp");
            if (entry == null)
                return null;
            using (Stream stream = entry.Open())
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                ms.Position = 0;
                using (Image img = Image.FromStream(ms))
                {
                    return new Bitmap(img);
                }
            }
        }

        public void Dispose()
        {
            if (m_Archive != null)
                m_Archive.Dispose();
            if (m_Stream != null)
                m_Stream.Dispose();
            m_Archive = null;
            m_Stream = null;
        }
    }
}
