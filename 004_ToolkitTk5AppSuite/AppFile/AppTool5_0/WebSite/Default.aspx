<%@ Page Language="C#" %>
<html>
<head><title>Toolkit 5</title></head>
<body>The web site of a new Toolkit 5 project.</body>
</html>
