<%@ Page Language="C#" %>
<html>
<head><title>Toolkit 4</title></head>
<body>The web site of a new Toolkit 4 solution.</body>
</html>
