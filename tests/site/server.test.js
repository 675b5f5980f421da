// The server side of the jobs, against the running example site.
const { test, describe, before, after } = require('node:test');
const assert = require('node:assert');
const fs = require('node:fs');
const os = require('node:os');
const path = require('node:path');
const { startSite, exampleDir } = require('./site');

const sample = fs.readFileSync(path.join(exampleDir, 'App_Data/sample.pdf'));
const srcDir = path.resolve(__dirname, '../../src');
const buttons = ['save', 'print', 'first', 'prev', 'next', 'last', 'zoomin', 'zoomout'];

async function openViewer(site) {
  const html = await (await fetch(site.url)).text();
  return { html, uid: html.match(/uid=([^&']+)/)[1] };
}
const viewerUrl = (site, uid, rest) => `${site.url}XDocPageView.axd?&uid=${uid}&data=cache&Page=${rest}`;
const bytes = async (response) => Buffer.from(await response.arrayBuffer());
const pngSize = (png) => [png.readUInt32BE(16), png.readUInt32BE(20)];

// Starts a built copy of the example site in which change has rewritten one file.
async function startCopy(file, change) {
  const copy = fs.mkdtempSync(path.join(os.tmpdir(), 'example-copy-'));
  fs.cpSync(exampleDir, copy, { recursive: true, filter: (f) => !f.includes(`${path.sep}obj`) });
  fs.writeFileSync(path.join(copy, file), change(fs.readFileSync(path.join(exampleDir, file), 'utf8')));
  const copySite = await startSite(copy, { EXAMPLE_NO_BUILD: '1' });
  return { url: copySite.url, stop: async () => { await copySite.stop(); fs.rmSync(copy, { recursive: true, force: true }); } };
}

let site, html, uid;
before(async () => {
  site = await startSite();
  ({ html, uid } = await openViewer(site));
});
after(() => site.stop());

test('the view holds the toolbar, the page count, one placeholder a page and page 1', () => {
  for (const button of buttons) assert.ok(html.includes(`id='gt-${button}-xdoc'`), button);
  assert.ok(html.includes("<span id='xdocpagecount'>3</span>"));
  assert.ok(html.includes("id='pagecount' value='3'"));
  assert.equal(html.match(/class='git-page-content-placeholder'/g).length, 3);
  assert.ok(html.includes(`src='XDocPageView.axd?&uid=${uid}&data=cache&Page=1'`));
});

test('every script and stylesheet that the page links is served with its content type', async () => {
  const links = [...html.matchAll(/<link href="\/([^"]+)"/g)].map((m) => [m[1], 'text/css']);
  const scripts = [...html.matchAll(/<script[^>]* src="\/([^"]+)"/g)].map((m) => [m[1], 'text/javascript']);
  assert.equal(links.length, 2);
  assert.equal(scripts.length, 3);
  for (const [url, type] of [...links, ...scripts]) {
    const response = await fetch(site.url + url.replace(/&amp;/g, '&'));
    assert.equal(response.status, 200, url);
    assert.equal(response.headers.get('content-type'), type, url);
    assert.ok((await response.text()).length > 0, url);
  }
  assert.ok(html.indexOf(scripts[0][0]) < html.indexOf(scripts[1][0]));
  const jquery = await (await fetch(site.url + scripts[0][0].replace(/&amp;/g, '&'))).text();
  assert.match(jquery, /jQuery v3/);
});

test('a page image is a PNG of the page size at 96 dpi; pages differ; an unknown uid gets no image', async () => {
  const first = await fetch(viewerUrl(site, uid, 1));
  assert.equal(first.headers.get('content-type'), 'image/png');
  const page1 = await bytes(first);
  const page2 = await bytes(await fetch(viewerUrl(site, uid, 2)));
  assert.equal(page1.subarray(1, 4).toString(), 'PNG');
  // A4 is 595.28 by 841.89 points.
  assert.deepEqual(pngSize(page1), [Math.floor(595.28 * 96 / 72), Math.floor(841.89 * 96 / 72)]);
  assert.ok(!page1.equals(page2));
  const unknown = await fetch(viewerUrl(site, 'no-such-document', 1));
  assert.notEqual(unknown.headers.get('content-type'), 'image/png');
});

test('save answers the loaded PDF as an attachment, and not found for a document no longer cached', async () => {
  const response = await fetch(viewerUrl(site, uid, '&download=true'));
  assert.match(response.headers.get('content-disposition'), /^attachment; filename=/);
  assert.ok((await bytes(response)).equals(sample));
  assert.equal((await fetch(viewerUrl(site, 'no-such-document', '&download=true'))).status, 404);
});

test('the print page links Print.css and IframePrint.js and has one image a page; not found for a document no longer cached', async () => {
  const page = await (await fetch(viewerUrl(site, uid, '&isprint=true&printDPI=96'))).text();
  const css = page.match(/<link href="\/([^"]+)"/)[1].replace(/&amp;/g, '&');
  const script = page.match(/<script src="\/([^"]+)"/)[1].replace(/&amp;/g, '&');
  assert.equal(await (await fetch(site.url + css)).text(), fs.readFileSync(path.join(srcDir, 'Stylesheet/Print.css'), 'utf8'));
  assert.equal(await (await fetch(site.url + script)).text(), fs.readFileSync(path.join(srcDir, 'Script/IframePrint.js'), 'utf8'));
  assert.equal(page.match(/<img class='git-xdoc-page'/g).length, 3);
  assert.ok(page.includes("id='PagesCount' value='3'"));
  assert.equal((await fetch(viewerUrl(site, 'no-such-document', '&isprint=true&printDPI=96'))).status, 404);
});

describe('with XDocPageView registered as the handler in place of the module', () => {
  let handlerSite;
  before(async () => {
    handlerSite = await startCopy('Web.config', (config) => {
      const changed = config.replace(/<httpModules>[\s\S]*<\/httpModules>/,
        '<httpHandlers><add verb="*" path="XDocPageView.axd" type="Obretec.PDFOne.Extensions.MVC.XDocPageView, Obretec.PDFOne.Extensions.MVC" /></httpHandlers>');
      assert.ok(changed.includes('<httpHandlers>') && !changed.includes('<httpModules>'));
      return changed;
    });
  });
  after(() => handlerSite.stop());

  test('a page image is served the same way; save and print of a document no longer cached answer not found', async () => {
    const { uid: handlerUid } = await openViewer(handlerSite);
    const response = await fetch(viewerUrl(handlerSite, handlerUid, 2));
    assert.equal(response.headers.get('content-type'), 'image/png');
    assert.deepEqual(pngSize(await bytes(response)), pngSize(await bytes(await fetch(viewerUrl(site, uid, 2)))));
    for (const rest of ['&download=true', '&isprint=true&printDPI=96']) {
      assert.equal((await fetch(viewerUrl(handlerSite, 'no-such-document', rest))).status, 404, rest);
    }
  });
});

describe('with a view that loads the document from a stream that gives it in pieces', () => {
  let streamSite;
  before(async () => {
    streamSite = await startCopy('Views/Home/Index.aspx', (view) => {
      const changed = view.replace('Server.MapPath("~/App_Data/sample.pdf")',
        'new TricklingStream(System.IO.File.ReadAllBytes(Server.MapPath("~/App_Data/sample.pdf")))').replace('<!DOCTYPE html>', `<script runat="server">
    class TricklingStream : System.IO.MemoryStream
    {
        public TricklingStream(byte[] bytes) : base(bytes) { }
        public override int Read(byte[] buffer, int offset, int count) { return base.Read(buffer, offset, System.Math.Min(count, 100)); }
    }
</script>
<!DOCTYPE html>`);
      assert.ok(changed.includes('.LoadDocument(new TricklingStream(') && changed.includes('class TricklingStream'));
      return changed;
    });
  });
  after(() => streamSite.stop());

  test('the whole document is loaded, shown and saved', async () => {
    const { html: streamHtml, uid: streamUid } = await openViewer(streamSite);
    assert.ok(streamHtml.includes("id='pagecount' value='3'"));
    assert.ok((await bytes(await fetch(viewerUrl(streamSite, streamUid, '&download=true')))).equals(sample));
  });
});
