// The viewer in a browser (Debian's chromium through playwright-core), against the running example site.
const { test, before, after, beforeEach } = require('node:test');
const assert = require('node:assert');
const fs = require('node:fs');
const http = require('node:http');
const path = require('node:path');
const { chromium } = require('playwright-core');
const { startSite, exampleDir } = require('./site');

let site, browser, page;
before(async () => {
  site = await startSite();
  browser = await chromium.launch({
    executablePath: '/usr/bin/chromium',
    args: ['--headless', '--no-sandbox', '--disable-gpu', '--no-first-run', '--disable-background-networking',
      '--disable-component-update', '--disable-sync'],
  });
});
after(async () => {
  await browser.close();
  await site.stop();
});
beforeEach(async () => {
  page = await browser.newPage({ acceptDownloads: true });
});

async function openLoaded() {
  await page.goto(site.url);
  await page.waitForFunction(() => document.getElementById('threadrun').textContent !== 'running');
}

// Page n is current and its placeholder sits at the canvas's top, below the toolbar's padding.
async function expectPage(n) {
  await page.waitForFunction((n) => {
    const canvas = document.querySelector('.gt-page-render-canvas');
    const placeholder = document.getElementById(document.getElementById('hiddenfield1').value + n);
    const gap = parseFloat(getComputedStyle(canvas).paddingTop) + parseFloat(getComputedStyle(placeholder).marginTop);
    return document.getElementById('currentpage').value === String(n) &&
      Math.abs(placeholder.getBoundingClientRect().top - canvas.getBoundingClientRect().top - gap) < 2;
  }, n);
}

test('the pages load one after another and the toolbar and page box navigate', async () => {
  await openLoaded();
  assert.equal(await page.locator('img.git-xdoc-page:visible').count(), 3);
  await page.click('#gt-next-xdoc');
  await expectPage(2);
  await page.click('#gt-last-xdoc');
  await expectPage(3);
  await page.click('#gt-prev-xdoc');
  await expectPage(2);
  await page.click('#gt-first-xdoc');
  await expectPage(1);
  await page.fill('#currentpage', '3');
  await page.press('#currentpage', 'Enter');
  await expectPage(3);
  await page.fill('#currentpage', '4');
  await page.locator('#currentpage').blur();
  assert.equal(await page.inputValue('#currentpage'), '3');
  await page.fill('#currentpage', '2');
  await page.locator('#currentpage').blur();
  await expectPage(2);
  // Scrolling by hand keeps the page box on the page in view.
  await page.evaluate(() => { document.querySelector('.gt-page-render-canvas').scrollTop = 0; });
  await page.waitForFunction(() => document.getElementById('currentpage').value === '1');
});

test('zoom in and zoom out scale the pages by one step', async () => {
  await openLoaded();
  const widths = () => page.$$eval('img.git-xdoc-page', (images) => images.map((img) => img.getBoundingClientRect().width));
  const before = await widths();
  await page.click('#gt-zoomin-xdoc');
  (await widths()).forEach((width, i) => assert.ok(Math.abs(width - before[i] * 1.25) < 1));
  await page.click('#gt-zoomout-xdoc');
  await page.click('#gt-zoomout-xdoc');
  (await widths()).forEach((width, i) => assert.ok(Math.abs(width - before[i] / 1.25) < 1));
});

test('save downloads the PDF', async () => {
  await openLoaded();
  const [download] = await Promise.all([page.waitForEvent('download'), page.click('#gt-save-xdoc')]);
  assert.ok(fs.readFileSync(await download.path()).equals(fs.readFileSync(path.join(exampleDir, 'App_Data/sample.pdf'))));
});

test('print loads every page into the hidden frame, and waits while pages are loading', async () => {
  let releasePage3;
  const page3Held = new Promise((resolve) => { releasePage3 = resolve; });
  await page.route(/data=cache&Page=3$/, async (route) => { await page3Held; await route.continue(); });
  await page.goto(site.url, { waitUntil: 'domcontentloaded' });
  await page.click('#gt-print-xdoc');
  assert.ok(await page.isVisible('#printpopup'));
  assert.ok(await page.isVisible('#bg'));
  releasePage3();
  await page.waitForFunction(() => document.getElementById('threadrun').textContent !== 'running');

  await page.click('#gt-print-xdoc');
  const frame = page.frame({ name: 'pdfe-prntf' });
  await frame.waitForURL(/isprint=true&printDPI=96/);
  await frame.waitForFunction(() => {
    const images = [...document.querySelectorAll('img.git-xdoc-page')];
    return images.length === 3 && images.every((img) => img.complete && img.naturalWidth > 0);
  });
  await page.waitForSelector('#progress', { state: 'hidden' });
});

test('the pages all load when the viewer page arrives in two parts', async () => {
  // A local proxy sends the viewer page up to its hidden fields, and the rest once page 1's image has loaded.
  let sendRest;
  const restHeld = new Promise((resolve) => { sendRest = resolve; });
  const proxy = http.createServer(async (req, res) => {
    const upstream = await fetch(new URL(req.url, site.url));
    res.writeHead(upstream.status, { 'content-type': upstream.headers.get('content-type') });
    if (req.url !== '/') return res.end(Buffer.from(await upstream.arrayBuffer()));
    const html = await upstream.text();
    const at = html.indexOf("<input type='hidden' id='pagecount'");
    res.write(html.slice(0, at));
    await restHeld;
    res.end(html.slice(at));
  });
  await new Promise((resolve) => proxy.listen(0, '127.0.0.1', resolve));
  try {
    // Page 1's load event, seen by a capture listener: once the test sees it, the img's onload has run too.
    await page.addInitScript(() => document.addEventListener('load', (e) => { if (e.target.id) window.loadedImage = e.target.id; }, true));
    await page.goto(`http://127.0.0.1:${proxy.address().port}/`, { waitUntil: 'commit' });
    await page.waitForFunction(() => /1img$/.test(window.loadedImage || ''));
    sendRest();
    await page.waitForFunction(() => document.getElementById('threadrun')?.textContent === 'done');
    assert.equal(await page.locator('img.git-xdoc-page:visible').count(), 3);
  } finally {
    sendRest();
    proxy.close();
  }
});
