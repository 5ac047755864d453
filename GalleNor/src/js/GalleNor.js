// Plain message functions for the scripts that DAL.GetRequest writes into the pages:
// JscriptMsg calls showmsg, JscriptPrint calls showview, jsLayMsg only sets msgw, msgh, msgtitle,
// msgbox, msgcss and url, which are shown once the page has loaded (jsAutoMsg alerts by itself).
function showmsg(msgtitle, msgbox, msgw, msgh, url, msgcss) {
    alert(msgbox);
    if (url == "back") history.back(); else if (url) location.href = url;
}
function showview(msgtitle, url, msgcss) {
    alert(msgtitle);
    if (url) location.href = url;
}
window.addEventListener("load", function () {
    if (typeof msgbox != "undefined") showmsg(msgtitle, msgbox, msgw, msgh, url, msgcss);
});
