// Stand-in for the Prototype JavaScript library (outside code): the part that functions.js uses, $() and Ajax.Request / Ajax.Updater.
function $(id) { return document.getElementById(id); }

var Ajax = {
	Request: function (url, options) {
		var xhr = new XMLHttpRequest();
		xhr.open(options.postBody != null ? 'POST' : 'GET', url, true);
		xhr.onreadystatechange = function () { if (xhr.readyState == 4 && options.onComplete) options.onComplete(xhr); };
		xhr.send(options.postBody != null ? options.postBody : null);
	},
	Updater: function (id, url) {
		new Ajax.Request(url, { onComplete: function (xhr) { $(id).innerHTML = xhr.responseText; } });
	}
};
