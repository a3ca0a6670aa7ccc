-- The table of DatabaseSessionStorageProviderBase, named by the table attribute of the
-- sessionStorageProvider element (UploadSessions by default). Each session and each request has a
-- row holding the text of its Serialize(); a session's row has an empty UploadRequestId.
CREATE TABLE UploadSessions
(
	UploadSessionId nvarchar(100) NOT NULL,
	UploadRequestId nvarchar(100) NOT NULL,
	Data nvarchar(max) NOT NULL,
	LastUpdated datetime NOT NULL,
	PRIMARY KEY (UploadSessionId, UploadRequestId)
)
