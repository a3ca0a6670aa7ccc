<%@ Page Language="C#" %>
<%@ Register Assembly="Calsabex.IxleVan" Namespace="Calsabex.IxleVan.Web.Controls" TagPrefix="ixv" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Upload</title></head>
<body>
  <form id="form1" runat="server" enctype="multipart/form-data">
    <p><input type="file" name="file1" /> <input type="file" name="file2" /></p>
    <p><input type="text" name="comment" /> <input type="submit" value="Upload" /></p>
    <ixv:UploadProgressBar ID="progressBar" runat="server" style="background-color:#00ee00; width:0; height:1.5em;" />
    <ixv:FileListRemoveCommand ID="removeCommand" runat="server" href="javascript:;">[x]</ixv:FileListRemoveCommand>
  </form>
</body>
</html>
