// The viewer's client script: loads the pages one after another, and drives the toolbar
// (first, previous, next, last, the page box, zoom, save, print) and the toolbar's opacity.
(function ($) {
    var currentPage = 1, zoom = 1, zoomStep = 1.25, navigatedTo = null;

    function field(id) { return $('#' + id).val(); }
    function pageCount() { return parseInt(field('pagecount'), 10) || 0; }
    function placeholder(n) { return document.getElementById(field('hiddenfield1') + n); }
    function canvas() { return $('[class^="gt-page-render-canvas"]'); }
    function setCurrentPage(n) { currentPage = n; $('#currentpage').val(n); }

    // Shows a loaded page and asks for the next one; after the last, the loading thread stops.
    function pageLoaded(img, id, n) {
        $(document.getElementById(id + 'loading')).hide();
        $(img).show();
        if (n < pageCount()) {
            document.getElementById(field('hiddenfield1') + (n + 1) + 'img').src = field('hiddenfield') + (n + 1);
        } else {
            $('#threadrun').text('done');
        }
    }

    // Page 1's image is in the markup, before the hidden fields that follow the pages, so its work
    // waits for the document; later pages are asked for from there, after the document is ready.
    $.fn.Pageloaded = function (img, id, n) {
        $(function () { pageLoaded(img, id, parseInt(n, 10)); });
    };

    $.fn.LoadPagesFromJQ = function (img) {
        var id = img.id.replace(/img$/, '');
        pageLoaded(img, id, parseInt(id.substring(field('hiddenfield1').length), 10));
    };

    function goTo(n) {
        if (n < 1 || n > pageCount()) {
            return;
        }
        setCurrentPage(n);
        $.smoothScroll({
            scrollElement: canvas(), scrollTarget: placeholder(n), speed: 300,
            offset: -parseFloat(canvas().css('padding-top')),
            // Where each step puts the canvas, as the browser clamps it (step runs before it is set).
            step: function (now) { navigatedTo = Math.max(0, Math.min(now, this.scrollHeight - this.clientHeight)); }
        });
    }

    // Keeps the page box on the page in view while the canvas is scrolled by hand. A navigation's
    // own steps leave the box on its page; a scroll by hand ends the navigation.
    function onScroll() {
        if (navigatedTo !== null && Math.abs(this.scrollTop - navigatedTo) < 1) {
            return;
        }
        navigatedTo = null;
        $(this).stop();
        var middle = this.scrollTop + this.clientHeight / 2, n = 1;
        for (var i = 2; i <= pageCount(); i++) {
            if (placeholder(i).offsetTop <= middle) {
                n = i;
            }
        }
        setCurrentPage(n);
    }

    function zoomBy(factor) {
        zoom *= factor;
        canvas().find('.git-page-content-placeholder, .git-xdoc-page').each(function () {
            var size = $(this).data('size');
            if (!size) {
                size = { width: parseFloat(this.style.width), height: parseFloat(this.style.height) };
                $(this).data('size', size);
            }
            $(this).css({ width: size.width * zoom + 'px', height: size.height * zoom + 'px' });
        });
    }

    function save() {
        window.location.href = field('hiddenfield') + '&download=true';
    }

    function print() {
        if ($('#threadrun').text() === 'running') {
            $('#printpopup, #bg').show();
            setTimeout(function () { $('#printpopup, #bg').hide(); }, 3000);
            return;
        }
        $('#progress').show();
        $('iframe#pdf-prntdociframe-dcx').attr('src', field('hiddenfield') + '&isprint=true&printDPI=96');
    }

    window.gotoPage = function () {
        var n = parseInt($('#currentpage').val(), 10);
        if (n >= 1 && n <= pageCount()) {
            goTo(n);
        } else {
            setCurrentPage(currentPage);
        }
    };

    window.CheckForEnter = function (event) {
        if (event.keyCode === 13) {
            window.gotoPage();
            return false;
        }
        return true;
    };

    window.MvcPDFViewer = function () {
        $('#gt-first-xdoc').on('click', function () { goTo(1); });
        $('#gt-prev-xdoc').on('click', function () { goTo(currentPage - 1); });
        $('#gt-next-xdoc').on('click', function () { goTo(currentPage + 1); });
        $('#gt-last-xdoc').on('click', function () { goTo(pageCount()); });
        $('#gt-zoomin-xdoc').on('click', function () { zoomBy(zoomStep); });
        $('#gt-zoomout-xdoc').on('click', function () { zoomBy(1 / zoomStep); });
        $('#gt-save-xdoc').on('click', save);
        $('#gt-print-xdoc').on('click', print);
        canvas().on('scroll', onScroll);
        $('#menuBar').parent()
            .on('mouseenter', function () { $('#menuBar').css('opacity', field('shownstateopacity')); })
            .on('mouseleave', function () { $('#menuBar').css('opacity', field('hdnstateopacity')); });
    };

    $(function () {
        if (typeof TestFf === 'function') {
            TestFf();
        }
    });
})(jQuery);
