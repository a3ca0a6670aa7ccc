/*
 * Parses a multipart request body as it streams in, sending file parts to streams from the
 * upload's stream provider and rebuilding the other parts as text. Process picks a scanner, and
 * that scanner calls StartPart, WriteData and EndPart once per part, in that order. Files are
 * added to the upload request and their bytes are counted for progress. Form fields are appended
 * both to the rebuilt body and to the request's Form collection. When the scan finishes, the
 * rebuilt text becomes the request body, so later code sees the form fields without the file
 * bytes.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Specialized;
using Calsabex.IxleVan;
using Calsabex.IxleVan.Web;
using Calsabex.IxleVan.Web.Mvc;

namespace App.Uploads
{
	#region MultipartUploadReader
	
	/// <summary>
	/// Multipart post stream reader class.
	/// </summary>
	internal sealed class MultipartUploadReader : IRequestBuffer
	{
		/// <summary>
		/// Drives the upload through IRequestBuffer callbacks. StartPart runs at the start of each
		/// part, WriteData runs for each chunk of data, and EndPart runs at the end of the part.
		/// </summary>
		private UploadHttpRequest _request;
		private UploadRequest _uploadRequest;
		
		/// <summary>
		/// Wraps the worker request's body, and its Position is copied to the upload request to
		/// report progress after each chunk.
		/// </summary>
		private Stream _bodyStream;
		private byte[] _boundary;
		/// <summary>
		/// Collects the non-file parts as multipart text, including their boundaries and headers,
		/// to be set as the request body at the end.
		/// </summary>
		private StringBuilder _form;
		
		/// <summary>
		/// A null write stream means the current part is a form field, and Stream.Null means a file
		/// that the filter rejected.
		/// </summary>
		private UploadedFile _currentFile;
		private Stream _currentWriteStream;
		/// <summary>
		/// Counts every byte of the current file, including bytes of a rejected file that are
		/// thrown away, and becomes the file's ContentLength in EndPart.
		/// </summary>
		private long _currentTotalBytesWritten = 0;

		/// <summary>
		/// Initializes a new instance of the MultipartUploadReader class.
		/// </summary>
		public MultipartUploadReader(UploadHttpRequest request, UploadRequest uploadRequest)
		{
			_request = request;
			_uploadRequest = uploadRequest;
			_boundary = GetBoundaryBytes(_request.ContentType, _request.ContentEncoding);
			_bodyStream = new RequestBodyStream(_request.WorkerRequest);
		}

		/// <summary>
		/// Reads multipart post stream.
		/// </summary>
		public void Process()
		{
			StreamProcessorBase reader;
			string header;
			bool upload;
			
			_form = new StringBuilder();
			// A content type that does not start with this prefix is scanned for boundaries, and
			// any other body is copied through as a single stream.
			upload = !_request.ContentType.StartsWith(UploadProgressBar.DecodeString4(147534932), StringComparison.InvariantCultureIgnoreCase);
			
			if (upload)
			{
				reader = new BoundaryScanner(_bodyStream, this, _boundary, _request.ContentEncoding);
			}
			else
			{
				reader = new StreamCopier(_bodyStream, this);
			}
			
			// Upload data sent in this request header is read before scanning starts, and it takes
			// priority over the form-field fallback in EndPart.
			header = _request.Headers[UploadProgressBar.LookupString(1604208039)];
			if (!string.IsNullOrEmpty(header))
			{
				HelperUtilities.FillDictionary(header, _uploadRequest.Data);
			}
			
			reader.Run();
			// Runs only after Run returns, and by then every part has passed through the
			// callbacks.
			_request.SetRequestBody(_form.ToString());
		}
		
		private UploadedFile ParseFile(NameValueCollection headers)
		{
			string contentDisposition;
			string[] valuePairs;
			string fileName;
			string name;
			
			contentDisposition = headers[UploadProgressBar.DecodeString3(191757957)];
			if (contentDisposition != null)
			{
				valuePairs = HelperUtilities.SplitQuotedList(contentDisposition);
				// A part is a file only if its disposition has at least three entries and the
				// third entry's value starts with the expected prefix; otherwise null is returned
				// and the part is handled as a form field.
				if (valuePairs.Length > 2)
				{
					fileName = HelperUtilities.SplitAtDelimiter(valuePairs[2], '=')[1];
					if (fileName.StartsWith(UploadProgressBar.DecodeString4(147534933)))
					{
						fileName = fileName.Replace(UploadProgressBar.DecodeString4(147534934), string.Empty);
						name = HelperUtilities.SplitAtDelimiter(valuePairs[1], '=')[1].Replace(UploadProgressBar.DecodeString4(147534934), string.Empty);
						
						return new UploadedFile(
							fileName,
							headers[UploadProgressBar.LookupString(1604208038)],
							name,
							_uploadRequest,
							_request
						);
					}
				}
			}
			
			return null;
		}

		/// <summary>
		/// Used when StartPart gets no part headers, so the file's name, content type and field
		/// name come from request headers instead.
		/// </summary>
		private UploadedFile GetFile()
		{
			return new UploadedFile(
				_request.Headers[UploadProgressBar.DecodeString5(1898479242)],
				_request.Headers[UploadProgressBar.DecodeString5(1898479245)],
				_request.Headers[UploadProgressBar.DecodeString5(1898479244)],
				_uploadRequest,
				_request
			);
		}

		public void StartPart(NameValueCollection nameValues)
		{
			string header;
			string[] parts;
			
			if (nameValues != null)
			{
				_currentFile = ParseFile(nameValues);
			}
			else
			{
				_currentFile = GetFile();
			}
			
			if (_currentFile != null)
			{
				if (_uploadRequest.UploadFilter != null)
				{
					if (_uploadRequest.UploadFilter.ShouldHandleFile(_request, _currentFile))
					{
						_currentWriteStream = _uploadRequest.UploadStreamProvider.GetWriteStream(_currentFile);
					}
					else
					{
						// A rejected file is still added to Files and counted, but its data goes
						// nowhere.
						_currentWriteStream = Stream.Null;
					}
				}
				else
				{
					_currentWriteStream = _uploadRequest.UploadStreamProvider.GetWriteStream(_currentFile);
				}
				
				_currentTotalBytesWritten = 0;
				_uploadRequest.Files.Add(_currentFile);
				// Passing true here, and not the false used for each chunk, marks a new file being
				// added.
				IxleVanContext.RegisterUploadRequest(_uploadRequest, true);
				
				return;
			}
			
			_form.Append(_request.ContentEncoding.GetString(_boundary) + UploadProgressBar.DecodeString3(191758011));
			// Writes the part's headers back out as text, one key and value per line, so the
			// rebuilt body matches the original part.
			for (int i = 0; i < nameValues.Count; i++)
			{
				_form.Append(nameValues.Keys[i] + UploadProgressBar.DecodeString5(1898479351) + nameValues[i] + UploadProgressBar.DecodeText(538865113));
			}
			_form.Append(UploadProgressBar.DecodeString3(191758011));
			
			header = nameValues[UploadProgressBar.DecodeString2(1093363765)];
			if (header != null)
			{
				parts = HelperUtilities.SplitQuotedList(header);
				if (parts.Length == 2 && parts[1].Trim().StartsWith(UploadProgressBar.DecodeString5(1898479247)))
				{
					// Adds the field name with a null value, which makes it the last Form entry
					// that WriteData appends to.
					_request.Form.Add(HelperUtilities.SplitAtDelimiter(parts[1], '=')[1].Replace(UploadProgressBar.DecodeString2(1093363808), string.Empty), null);
				}
			}
		}
		
		public void WriteData(ref byte[] buffer, int offset, int length)
		{
			string text;
			string value;
			
			if (length <= 0)
			{
				return;
			}
			
			if (_currentWriteStream == null)
			{
				text = _request.ContentEncoding.GetString(buffer, offset, length);
				_form.Append(text);
				
				// Field data can come in several chunks, so each chunk is appended to the last
				// Form entry instead of replacing it.
				value = _request.Form[_request.Form.Count - 1];
				if (!string.IsNullOrEmpty(value))
				{
					value = value + text;
				}
				else
				{
					value = text;
				}
				
				_request.Form[_request.Form.AllKeys[_request.Form.Count - 1]] = value;
			}
			else
			{
				if (_currentWriteStream != Stream.Null)
				{
					_currentWriteStream.Write(buffer, offset, length);
				}
				
				_currentTotalBytesWritten += length;
			}
			
			_uploadRequest.Position = _bodyStream.Position;
			IxleVanContext.RegisterUploadRequest(_uploadRequest, false);
		}

		public void EndPart(bool isLastPart, bool isComplete)
		{
			UploadSession session;
			string value;
			
			if (_currentWriteStream != null)
			{
				session = IxleVanContext.SessionStorageProvider.GetSession(_uploadRequest.UploadSessionId);
				// The file is closed as finished only while the session is still uploading and has
				// not listed this request's id; any other state aborts the request.
				if (session != null && session.State == UploadState.Uploading && (session.Ids == null || Array.IndexOf(session.Ids, _uploadRequest.UploadRequestId) == -1))
				{
					_currentFile.ContentLength = _currentTotalBytesWritten;
					_uploadRequest.UploadStreamProvider.CloseWriteStream(_currentFile, _currentWriteStream, isComplete);
					
					_currentWriteStream = null;
					_currentFile = null;
				}
				else
				{
					// The stream is closed with isComplete false before throwing, so the provider
					// can discard the partial file.
					CloseWriteStream();
					
					if (session != null && session.ErrorType == UploadErrorType.Cancelled)
					{
						throw new UploadCancelledException();
					}
					
					throw new UploadDisconnectedException();
				}
			}
			else
			{
				_form.Append(UploadProgressBar.DecodeString5(1898479246));
				// Upload data is taken from the first of two form fields that has a value, and
				// only if no request header supplied it already.
				if (_uploadRequest.Data.Count == 0)
				{
					value = _request.Form[UploadProgressBar.DecodeString5(1898479281)];
					if (string.IsNullOrEmpty(value))
					{
						value = _request.Form[UploadProgressBar.DecodeString5(1898479280)];
					}
					
					if (!string.IsNullOrEmpty(value))
					{
						HelperUtilities.FillDictionary(value, _uploadRequest.Data);
					}
				}
			}
			
			if (isLastPart)
			{
				// The closing boundary is written only when at least one form part was rebuilt.
				if (_form.Length > 0)
				{
					_form.Append(_request.ContentEncoding.GetString(_boundary) + UploadProgressBar.DecodeString4(147534935));
				}
			}
		}

		public void CloseWriteStream()
		{
			if (_currentWriteStream != null)
			{
				try
				{
					_uploadRequest.UploadStreamProvider.CloseWriteStream(_currentFile, _currentWriteStream, false);
				}
				finally
				{
					_currentWriteStream = null;
				}
			}
		}
		
		private byte[] GetBoundaryBytes(string contentType, Encoding encoding)
		{
			int index;
			
			index = contentType.IndexOf(UploadProgressBar.DecodeString4(147534920));
			// A missing marker gives -1 and a marker at the very start gives 0, and both return
			// null. If the marker is at index 20, the boundary text is read from index 29 onward.
			if (index <= 0)
			{
				return null;
			}
			
			return encoding.GetBytes(UploadProgressBar.DecodeString(1633892444) + contentType.Substring(index + 9));
		}
	}
	#endregion

}
