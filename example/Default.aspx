<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Upload</title></head>
<body>
  <form id="form1" runat="server" enctype="multipart/form-data">
    <p><input type="file" name="file1" /> <input type="file" name="file2" /></p>
    <p><input type="text" name="comment" /> <input type="submit" value="Upload" /></p>
  </form>
</body>
</html>
