internal delegate void ResultHandler(object sender, ans args);
