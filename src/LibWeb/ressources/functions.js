// Comp@s web interface: the functions that the generated pages call (index.html loads the menu and the summary).
var lang = 'EN';
var configMode = false;
var currentPath = '';
var currentUrl = 'summary.html';
var currentSeconds = 5;
var refreshTimer = null;

function PageUrl(url) { return url + (url.indexOf('?') == -1 ? '?' : '&') + 'fullhtml=false&lang=' + lang; }

// loads url in the content, again every seconds (0: once)
function ChangeContent(url, seconds) {
	currentUrl = url;
	currentSeconds = seconds;
	if (refreshTimer != null) clearInterval(refreshTimer);
	refreshTimer = null;
	new Ajax.Updater('content', PageUrl(url));
	if (seconds > 0) refreshTimer = setInterval(function () { new Ajax.Updater('content', PageUrl(currentUrl)); }, seconds * 1000);
}

function GetContentHTML(path, seconds) {
	currentPath = path;
	if (configMode) ChangeContent('config.html?path=' + path, 0);
	else ChangeContent('content.html?path=' + path, seconds);
}

function ModeMonitoring() { configMode = false; GetContentHTML(currentPath, 5); }
function ModeConfig() { configMode = true; GetContentHTML(currentPath, 0); }

function SetLang(newLang) {
	lang = newLang;
	new Ajax.Updater('lefttree', PageUrl('leftmenu.html'));
	ChangeContent(currentUrl, currentSeconds);
}

// writes a configuration value or runs a control, shows the answer and reloads the content
function ModifyValue(path, value) {
	new Ajax.Request('SetValue.cgi', { postBody: 'path=' + path + '&value=' + value,
		onComplete: function (xhr) { alert(xhr.responseText); ChangeContent(currentUrl, currentSeconds); } });
}

function ReverseDisplay(id) { var div = $(id); div.style.display = (div.style.display == 'none') ? 'block' : 'none'; }

function GetHelp() { window.open('manual.html?path=' + currentPath + '&lang=' + lang); }

window.onload = function () {
	new Ajax.Updater('lefttree', PageUrl('leftmenu.html'));
	ChangeContent('summary.html', 5);
};
