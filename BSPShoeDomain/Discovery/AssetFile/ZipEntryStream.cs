/*
 * Stream wrapper around one zip entry's input stream that also holds the ZipFile the entry came
 * from. Each read, write, seek and property call passes straight to the inner stream. Close shuts
 * the inner stream and the ZipFile together, so a reader that closes this stream also releases the
 * archive. ZipFileAssetFile returns this wrapper when it has to reopen an archive on its own.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace BSPShoeDomain.Discovery.AssetFile
{
	public class ZipEntryStream : Stream
	{
		private Stream _Stream;
		private ZipFile _ZipFile;
		private ZipEntry _ZipEntry;

		public ZipEntryStream(ZipFile zipFile, ZipEntry zipEntry, Stream stream)
		{
			_ZipFile = zipFile;
			_ZipEntry = zipEntry;
			_Stream = stream;
		}

		/// <summary>
		/// The ZipFile is closed only when an inner stream was supplied. The fields are not
		/// cleared, so a second Close call reaches both objects again.
		/// </summary>
		public override void Close()
		{ 
			if (_Stream != null)
			{
				_Stream.Close();
				_ZipFile.Close();
			}
		}
		/// <summary>
		/// Taken from the zip entry's recorded Size rather than from the inner stream's Length.
		/// </summary>
		public long EntrySize
		{ get { return _ZipEntry.Size; } }
		public override void Flush()
		{ _Stream.Flush(); }

		public override System.IAsyncResult BeginRead(byte[] buffer, int offset, int count, System.AsyncCallback callback, object state)
		{ return _Stream.BeginRead(buffer, offset, count, callback, state); }

		public override int EndRead(System.IAsyncResult asyncResult)
		{ return _Stream.EndRead(asyncResult); }

		public override System.IAsyncResult BeginWrite(byte[] buffer, int offset, int count, System.AsyncCallback callback, object state)
		{ return _Stream.BeginWrite(buffer, offset, count, callback, state); }

		public override void EndWrite(System.IAsyncResult asyncResult)
		{ _Stream.EndWrite(asyncResult); }

		public override long Seek(long offset, SeekOrigin origin)
		{ return _Stream.Seek(offset, origin); }

		public override void SetLength(long value)
		{ _Stream.SetLength(value); }

		public override int Read(byte[] buffer, int offset, int count)
		{ return _Stream.Read(buffer, offset, count); }

		public override int ReadByte()
		{ return _Stream.ReadByte(); }

		public override void Write(byte[] buffer, int offset, int count)
		{ _Stream.Write(buffer, offset, count); }

		public override void WriteByte(byte value)
		{ _Stream.WriteByte(value); }

		public override bool CanRead
		{ get { return _Stream.CanRead; } }

		public override bool CanSeek
		{ get { return _Stream.CanSeek; } }
 
		public override bool CanWrite
		{ get { return _Stream.CanWrite; } }

		public override long Length
		{ get { return _Stream.Length; } }
 
		public override long Position
		{
			get { return _Stream.Position; }
			set { _Stream.Position = value; }
		}

	}
}
