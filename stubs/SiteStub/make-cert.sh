#!/bin/bash
# Makes the site stub's certificate for the shops' host names, once, and has the system and
# Mono trust it (update-ca-certificates runs Mono's cert-sync). Run as root.
set -e
cd "$(dirname "$0")"
mkdir -p cert
if [ ! -f cert/sitestub.crt ]; then
  # A name of its own, so that Mono's store, which files certificates by name, keeps it apart
  # from an earlier one.
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=SiteStub $(openssl rand -hex 4)" \
    -keyout cert/sitestub.key -out cert/sitestub.crt \
    -addext "basicConstraints=critical,CA:TRUE" \
    -addext "subjectAltName=DNS:taobao.com,DNS:*.taobao.com,DNS:*.m.taobao.com,DNS:tmall.com,DNS:*.tmall.com,DNS:alipay.com,DNS:*.alipay.com,DNS:yangkeduo.com,DNS:*.yangkeduo.com,DNS:pinduoduo.com,DNS:*.pinduoduo.com"
fi
cp cert/sitestub.crt /usr/local/share/ca-certificates/sitestub.crt
update-ca-certificates
