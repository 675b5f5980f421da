// The print page's script (the print page loads no jQuery): shows each page image as it loads,
// asks for the next one, and prints once the last has loaded.
function LoadPrintPage(img, prefix, n) {
    var next = parseInt(n, 10) + 1;
    var nextImage = document.getElementById(prefix + next);
    img.style.display = 'block';
    if (nextImage) {
        nextImage.src = document.getElementById('path').value + next;
    }
}

function printIframe() {
    window.focus();
    window.print();
    var progress = window.parent.document.getElementById('progress');
    if (progress) {
        progress.style.display = 'none';
    }
}
