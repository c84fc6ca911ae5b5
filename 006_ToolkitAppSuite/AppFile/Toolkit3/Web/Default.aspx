<%@ Page Language="C#" %>
<html>
<head><title>Toolkit 3</title></head>
<body>The web site of a new Toolkit 3 solution.</body>
</html>
